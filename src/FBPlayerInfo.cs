/*
 * Holds one Facebook user's id, name, score, picture URL, sprite and registration state for
 * CFBHelper's lists and logged-in player. It can also download that user's picture into a sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class FBPlayerInfo
{
    public string id = string.Empty;
    public string Name = string.Empty;
    public Sprite Image;
    public int Score = 0;
    public string ProfilePicUrl = string.Empty;
    public bool IsRegistered = false;
    public bool IsInvited = false;
    private CFBHelper.StatusCallBack mAppImageDownloadCallBack = null;

    /// <summary>
    /// Copies every field except IsInvited, which stays false, and the download callback.
    /// </summary>
    public FBPlayerInfo(FBPlayerInfo pInfo)
    {
        id = pInfo.id;
        Name = pInfo.Name;
        Image = pInfo.Image;
        Score = pInfo.Score;
        ProfilePicUrl = pInfo.ProfilePicUrl;
        IsRegistered = pInfo.IsRegistered;
    }

    public FBPlayerInfo()
    { }

    /// <summary>
    /// Coroutine: downloads the escaped ProfilePicUrl, stores the resulting sprite in Image and
    /// also sets it on pRefImage when one is given.
    /// </summary>
    public IEnumerator LoadImage(Image pRefImage)
    {
        WWW tDownloadPic = new WWW(System.Uri.EscapeUriString(ProfilePicUrl));
        while (!tDownloadPic.isDone)
        {
            yield return tDownloadPic;
        }
        // The sprite rect is taken from the texture's width and height after the image has been
        // loaded into it.
        Texture2D tPicTex = new Texture2D(128, 128, TextureFormat.ARGB32, false);
        tDownloadPic.LoadImageIntoTexture(tPicTex);
        tDownloadPic.Dispose();
        if (tPicTex != null)
        {
            Sprite aSprite = new Sprite();
            aSprite = Sprite.Create(tPicTex, new Rect(0, 0, tPicTex.width, tPicTex.height), new Vector2(0.5f, 0.5f));
            Image = aSprite;
            if (pRefImage != null)
            {
                pRefImage.sprite = aSprite;
            }
        }
    }
}
