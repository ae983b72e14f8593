/*
 * Drives CFBHelper through its singleton. Start initialises the SDK, and the public methods start
 * a login, leaderboard and non-playing-friend loads of up to 10 entries, a feed share, an app
 * invite and a request to the loaded non-playing friends. Results come back as "true" or "false"
 * strings to the private callbacks, which mostly just log them.
 */
using UnityEngine;
using Facebook.Unity;


public class FBTest : MonoBehaviour 
{
    public FBPlayerInfo PlayerInfo = new FBPlayerInfo();

	// Use this for initialization
	void Start () 
    {
        CFBHelper.Instance.Init();
	}

    public void LogIn()
    {
        CFBHelper.Instance.LogIn(LoginCallBack);
    }
    public void LeaderBoard()
    {
        CFBHelper.Instance.LoadFBLeaderBoardFriends(LeaderBoardCallBack, 10);
    }

    public void NonPlayingFriends()
    {
        CFBHelper.Instance.LoadNonPlayingFriends(NonPlayingFriendsCallBack, 10);
    }

    public void ShareFeed()
    {
        string tAppLink = "";
        string des_Url = "https://fb.me/APP_LINK_ID";
        string NameText = "BasketBall Steet Hero";
        string CaptionText = "Try it Out. You Will Love it";
        string DescriptionText = "Basketball street hero game brings the most popular street basketball machine to your device. Aim the basket and make a perfect basketball shot. This brand new arcade hoops game gives an ultimate experience with unique shots and basketball techniques with our challenging superhero.";
        string image_Url = "http://images.example/preview.jpg";
        string gameUrl = "";
        // Uses the short FeedShare overload, so no recipient or media source is sent.
        CFBHelper.Instance.FeedShare(des_Url, NameText, CaptionText, DescriptionText, image_Url);
    }

    public void InviteFriend()
    {
        CFBHelper.Instance.DoAppInvite("https://fb.me/APP_LINK_ID", "http://images.example/preview.jpg");
    }


    /// <summary>
    /// Needs LoadNonPlayingFriends to have finished first; with an empty list it sends no ids and a
    /// maximum of zero recipients.
    /// </summary>
    public void InviteFriends()
    {
        string[] Ids = new string[CFBHelper.Instance.NonPlayingFriendsList.Count];
        int i = 0;
        for (i = 0; i < CFBHelper.Instance.NonPlayingFriendsList.Count; i++)
        {
            Ids[i] = CFBHelper.Instance.NonPlayingFriendsList[i].id;
        }
        // The first non-playing friend, or null while the list is empty.
        FBPlayerInfo aInfo = CFBHelper.Instance.NonPlayingFriendsList.Count > 0 ? CFBHelper.Instance.NonPlayingFriendsList[0] : null;
        // All ids are joined into one comma-separated string sent as a single to entry; ids 1 and
        // 2 give to = {"1,2"} and maxRecipients 2.
        string idList = string.Join(",", Ids);
        FbInviteData FbData = new FbInviteData
        {
            message = "It's time to dunk the basketballs",
            to = new[] { idList },
            filters = null,
            excludeIds = null,
            maxRecipients = CFBHelper.Instance.NonPlayingFriendsList.Count,
            data = "Dunk the Basket",
            title = "BasketBall Street Hero!"
        };
        CFBHelper.Instance.SendInviteToFriends(FbData, SendInviteCallBack);
    }
    
    #region Callbacks
    void LoginCallBack(string pResponse)
    {
        if (pResponse.Equals("true"))
        {
            //Login Success
            PlayerInfo = CFBHelper.Instance.PlayerInfo;
            // Invoke finds DelayerClear by name, so renaming that method stops this delayed call.
            // Two seconds after login it sets this PlayerInfo to null, leaving the helper's own
            // player info intact.
            this.Invoke("DelayerClear", 2.0f);
        }
        else
        {
            //Login Failed
        }
    }

    void LeaderBoardCallBack(string pResponse)
    {
        Debug.Log(pResponse); 
    }

    void ImageDownloadCallBack(string pResponse)
    {
        Debug.Log(pResponse);
    }

    void NonPlayingFriendsCallBack(string pResponse)
    {
        Debug.Log(pResponse);
    }

    void SendInviteCallBack(string pResponse)
    {

    }
    #endregion


    void DelayerClear()
    {
        PlayerInfo = null;
    }
}
