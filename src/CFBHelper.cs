/*
 * Wraps the Facebook Unity SDK in one lazily created component that survives scene loads: callers
 * go through Instance, run Init, then LogIn, and then ask for leaderboard scores, invitable
 * friends, invites, feed shares, screenshots or score and achievement posts. Each async operation
 * stores the caller's StatusCallBack in its own field. The SDK response handler fills the shared
 * lists or player info, reports "true" or "false" as a string and usually clears that field.
 * Leaderboard results clear both the leaderboard and combined lists, while invitable-friend
 * results clear only their own list and append to the combined one, so the combined list holds
 * both groups only when the leaderboard is loaded first. Publishing calls check for the
 * publish_actions permission and request it first when it is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Facebook.Unity;
using UnityEngine.UI;

public class CFBHelper : MonoBehaviour 
{
    #region Delegate Type
    /// <summary>
    /// Receives an operation's outcome as the string "true" or "false" rather than a bool.
    /// </summary>
    public delegate void StatusCallBack(string pStatus);
    #endregion

    #region Static Variables
    /// <summary>
    /// Backing field for Instance; stays null until the first Instance read creates the host
    /// object.
    /// </summary>
    private static CFBHelper instance;
    #endregion

    #region User Variables
    /// <summary>
    /// One pending callback per operation kind. Starting an operation overwrites any callback still
    /// waiting from an earlier call of the same kind, so only the latest caller hears about the
    /// next response.
    /// </summary>
    private CFBHelper.StatusCallBack AppInitCallBack = null;
    private CFBHelper.StatusCallBack AppLogInCallBack = null;
    private CFBHelper.StatusCallBack AppLeaderBoardCallBack = null;
    private CFBHelper.StatusCallBack AppNonPlayingFriendsCallBack = null;
    private CFBHelper.StatusCallBack AppCombinedFriendsCallBack = null;
    private CFBHelper.StatusCallBack AppInviteFriendCallBack = null;
    #endregion

    #region private Member Variables
    [SerializeField]
    private bool IsDebugMode = false;
    [SerializeField]
    private bool mIsFBInitialised = false;
    //Below variable set initially to false by default
    //Change the return Value of IsFBEnabled to false if you want to disable FB_Support
    [SerializeField]
    private bool mIsFBEnabled = false;
    [SerializeField]
    private bool mIsFBLoggedIn = false;
    [SerializeField]
    List<FBPlayerInfo> mLeaderBoardList = new List<FBPlayerInfo>();//user has already played the game
    [SerializeField]
    List<FBPlayerInfo> mNonPlayingFriendsList = new List<FBPlayerInfo>();//user has to play the game
    [SerializeField]
    List<FBPlayerInfo> mCombinedFriendsList = new List<FBPlayerInfo>();//combined list of playing and non-playing friends
    [SerializeField]
    private FBPlayerInfo mPlayerInfo = new FBPlayerInfo();//Current logged In Player
    /// <summary>
    /// Written by GetPlayerScore with the logged-in player's score from the last leaderboard load;
    /// left as it was when that player is not on the board.
    /// </summary>
    public int PlayerScore = 0;
    #endregion

    private CFBHelper()
    {
    }

    #region Public Member Properties
    /// <summary>
    /// On first access, creates a GameObject named CFBHelper with this component and marks it
    /// DontDestroyOnLoad, so the same instance and its lists survive scene loads.
    /// </summary>
    public static CFBHelper Instance
    {
        get 
        {
            if (instance == null)
            { 
                GameObject newGO = new GameObject();
                newGO.name = "CFBHelper";
                instance = newGO.AddComponent<CFBHelper>();
                DontDestroyOnLoad(newGO);
            }
            return instance; 
        }
    }

    public bool IsFBEnabled
    {
        get 
        { 
            // Assignment expression: every read stores true in mIsFBEnabled and returns true,
            // whatever the serialized value.
            return mIsFBEnabled = true;   
        }
    }

    public bool IsFBLoggedIn
    {
        get
        {
            // Read from the SDK on each access, not from mIsFBLoggedIn.
            return FB.IsLoggedIn;
        }
    }

    /// <summary>
    /// These getters hand out the live lists, which the load callbacks clear and refill in place,
    /// so a held reference sees each reload.
    /// </summary>
    public List<FBPlayerInfo> LeaderBoardList
    {
        get { return mLeaderBoardList; }
    }

    public List<FBPlayerInfo> NonPlayingFriendsList
    {
        get { return mNonPlayingFriendsList; }
    }

    public List<FBPlayerInfo> CombinedFriendsList
    {
        get { return mCombinedFriendsList; }
    }
    #endregion

    #region Public Member functions
    /// <summary>
    /// Stores the callback, then starts SDK initialisation with InitCallback reporting later. If
    /// the SDK is already initialised, it reports "true" at once and clears the callback.
    /// </summary>
    public void Init(StatusCallBack pInitCallBack = null)
    {
        AppInitCallBack = pInitCallBack;
        if (!FB.IsInitialized)
            FB.Init(InitCallback);
        else
        {
            //FB is already initialured
            if (AppInitCallBack != null)
            {
                AppInitCallBack("true");
                AppInitCallBack = null;
            }
        }
    }

    /// <summary>
    /// Runs when FB.Init completes and reports whether the SDK ended up initialised. It then clears
    /// the callback, so a later Init must pass a new one.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            if (AppInitCallBack != null)
            {
                AppInitCallBack("true");
            }
        }
        else
        {
            if (AppInitCallBack != null)
            {
                AppInitCallBack("false");
            }
        }
        AppInitCallBack = null;
    }

    public FBPlayerInfo PlayerInfo
    {
        get { return mPlayerInfo; }
    }

    /// <summary>
    /// Scans the whole leaderboard for the logged-in player's id; the last matching entry wins, and
    /// PlayerScore is untouched if nothing matches. Relies on GetPlayerInfo having filled
    /// mPlayerInfo.id.
    /// </summary>
    void GetPlayerScore()
    {
        foreach (FBPlayerInfo thePlayerItems in LeaderBoardList)
        {
            if (mPlayerInfo.id.Equals(thePlayerItems.id))
            {
                CFBHelper.Instance.PlayerScore = thePlayerItems.Score;
            }
        }
    }

    /// <summary>
    /// When already logged in, the callback gets "true" and is cleared before the two Graph
    /// requests answer, so their later LogInResponse calls find no callback. Otherwise the callback
    /// is kept until the profile-picture request decides the outcome.
    /// </summary>
    public void LogIn(StatusCallBack pAppCallback = null)
    {
        AppLogInCallBack = pAppCallback;
        if (FB.IsLoggedIn)
        {
            FB.API("/me?fields=id,first_name", HttpMethod.GET, GetPlayerInfo);
            FB.API("/me/picture", HttpMethod.GET, GetPlayerProfilePic);

            if (AppLogInCallBack != null)
            {
                AppLogInCallBack("true");
                AppLogInCallBack = null;
            }
        }
        else
        {
            List<string> perms;
            perms = new List<string>(){"public_profile", "email", "user_friends"};

            // Only a login failure reports here; on success the outcome comes from
            // GetPlayerProfilePic, not from GetPlayerInfo.
            FB.LogInWithReadPermissions(perms, result =>
            {
                if (FB.IsLoggedIn)
                {
                    FB.API("/me?fields=id,first_name", HttpMethod.GET, GetPlayerInfo);
                    FB.API("/me/picture", HttpMethod.GET, GetPlayerProfilePic);
                }
                else
                {
                    LogInResponse(false);
                }
            });
        }
    }

    public void LogOut(StatusCallBack pAppCallback = null)
    {
        FB.LogOut();
    }

    /// <summary>
    /// Fills the name and id of mPlayerInfo from the /me response. On error it logs and keeps the
    /// previous values, and it never calls the login callback.
    /// </summary>
    void GetPlayerInfo(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
        Utilities.TryGetValue<string>(result.ResultDictionary, "first_name", out mPlayerInfo.Name);
        Utilities.TryGetValue<string>(result.ResultDictionary, "id", out mPlayerInfo.id);
    }

    void GetPlayerProfilePic(IGraphResult result)
    {
        // The picture request alone decides the login result: a texture means "true", while an
        // error or a missing texture means "false".
        if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
        {
            Texture2D aTex = result.Texture;
            // The sprite spans the whole texture with a centred pivot.
            mPlayerInfo.Image = Sprite.Create(aTex, new Rect(0, 0, aTex.width, aTex.height), new Vector2(0.5f, 0.5f));
            LogInResponse(true);
        }
        else
        {
            LogInResponse(false);
        }
    }

    /// <summary>
    /// Converts the bool to the callback's string form and clears the callback, so each login
    /// reports once.
    /// </summary>
    private void LogInResponse(bool pStatus)
    {
        if (AppLogInCallBack != null)
        {
            string aResponse = pStatus ? "true" : "false";
            AppLogInCallBack(aResponse);
            AppLogInCallBack = null;
        }
    }
   
    public void LoadFBLeaderBoardFriends(StatusCallBack pAppCallBack, int pPlayingFriendsCount = 10)
    {
        AppLeaderBoardCallBack = pAppCallBack;

        // With the default count of 10 this requests /app/scores?fields=score,user.limit(10).
        string aAPICall = "/app/scores?fields=score,user.limit(" + pPlayingFriendsCount + ")";
        FB.API(aAPICall, HttpMethod.GET, FBLeaderBoardCallBack);
    }

    void FBLeaderBoardCallBack(IGraphResult result)
    {
        // Both lists are emptied before parsing, so a response without data leaves them empty.
        // This also drops any non-playing friends already in the combined list.
        mLeaderBoardList.Clear();
        mCombinedFriendsList.Clear();
        Debug.Log("Data : " + result.RawResult);
        List<object> aList = new List<object>();
        object aObject;
        if (result.ResultDictionary.TryGetValue("data", out aObject))
        {
            FBPlayerInfo aTempInfo = new FBPlayerInfo();
            aList = (List<object>)aObject;
            foreach (object item in aList)
            {
                aTempInfo = new FBPlayerInfo();
                // Each entry must be a dictionary holding score and a user dictionary with id and
                // name; any other shape throws a cast or missing-key exception here.
                var dictx = (Dictionary<string, object>)item;
                var userDict = (Dictionary<string, object>)dictx["user"];
                var valx = (string)userDict["id"];
                Debug.Log("user name : " + userDict["name"]);
                // Score goes through ToString and int.Parse, so any boxed numeric type works; a
                // score of 42 gives Score 42.
                aTempInfo.Score = int.Parse(dictx["score"].ToString());
                aTempInfo.id = (string)userDict["id"];
                aTempInfo.Name = (string)userDict["name"];
                // The picture URL is built from the Graph base address and the user id, not taken
                // from the response.
                aTempInfo.ProfilePicUrl = "https://graph.facebook.com/" + aTempInfo.id + "/picture";
                // Entries from the scores endpoint count as registered players; the same object is
                // added to both lists.
                aTempInfo.IsRegistered = true;
                mLeaderBoardList.Add(aTempInfo);
                mCombinedFriendsList.Add(aTempInfo);
            }

            if (AppLeaderBoardCallBack != null)
            {
                // The player's score is refreshed only when a callback was supplied.
                GetPlayerScore();
                AppLeaderBoardCallBack("true");
                AppLeaderBoardCallBack = null;
            }
        }
        else
        {
            if (AppLeaderBoardCallBack != null)
            {
                AppLeaderBoardCallBack("false");
                AppLeaderBoardCallBack = null;
            }
        }
    }

    public void LoadNonPlayingFriends(StatusCallBack pAppCallBack, int pNonPlayingFriendsCount = 10)
    {
        AppNonPlayingFriendsCallBack = pAppCallBack;
        // With count 10 this requests
        // /me/invitable_friends?fields=id,first_name,picture.width(128).height(128)&limit=10.
        string aAPICall = "/me/invitable_friends?fields=id,first_name,picture.width(128).height(128)&limit="+pNonPlayingFriendsCount;
        FB.API(aAPICall, HttpMethod.GET, FBNonPlayingFriendsCallBack);
    }

    //CB For OnNonPlayingFriends callback
    void FBNonPlayingFriendsCallBack(IResult pResult)
    {
        // Only this list is cleared while entries are appended to the combined list, so repeated
        // loads with no leaderboard load in between add duplicates there.
        mNonPlayingFriendsList.Clear();
        // Parsed from RawResult with JSONObject rather than the SDK's ResultDictionary.
        JSONObject aResult = new JSONObject(pResult.RawResult);
        if (aResult.HasField("data"))
        {
            JSONObject aDataArray = aResult.GetField("data");
            JSONObject aTemp = new JSONObject();
            FBPlayerInfo aTempInfo = new FBPlayerInfo();
            for (int i = 0, n = aDataArray.list.Count; i < n; i++)
            {
                aTemp = aDataArray.list[i];
                aTempInfo = new FBPlayerInfo();
                // id and first_name must both be present, since .str is read straight off each
                // GetField result.
                aTempInfo.id = aTemp.GetField("id").str;
                aTempInfo.Name = aTemp.GetField("first_name").str;
                aTempInfo.IsRegistered = false;
                aTempInfo.IsInvited = false;
                if (aTemp.HasField("picture"))
                {
                    // aTemp is narrowed to picture and then to picture.data to reach url; the next
                    // iteration resets it from the data array.
                    aTemp = aTemp.GetField("picture");
                    if (aTemp.HasField("data"))
                    {
                        aTemp = aTemp.GetField("data");
                        string aSpriteUrl = aTemp.GetField("url").str;
                        // Strips backslashes left in the URL string, so an escaped \/ becomes /.
                        aSpriteUrl = aSpriteUrl.Replace("\\", string.Empty);
                        aTempInfo.ProfilePicUrl = aSpriteUrl;
                    }
                }
                aTempInfo.IsRegistered = false;
                aTempInfo.IsInvited = false;
                mNonPlayingFriendsList.Add(aTempInfo);
                mCombinedFriendsList.Add(aTempInfo);
            }

            if (AppNonPlayingFriendsCallBack != null)
            {
                AppNonPlayingFriendsCallBack("true");
                AppNonPlayingFriendsCallBack = null;
            }
        }
        else
        {
            if (AppNonPlayingFriendsCallBack != null)
            {
                AppNonPlayingFriendsCallBack("false");
                AppNonPlayingFriendsCallBack = null;
            }
        }
    }    

    public void DoAppInvite(string pAppLink, string pPreviewURL,FacebookDelegate<IAppInviteResult> pCallBack = null)
    {
        // Both strings must be absolute URIs; System.Uri throws on null or malformed input before
        // any SDK call.
        Uri aAppLink = new Uri(pAppLink);
        Uri aAppPreviewURL = new Uri(pPreviewURL);
        FB.Mobile.AppInvite(aAppLink, aAppPreviewURL, pCallBack);
    }

    public void FeedShare(string pLinkURL, string pLinkName, string pLinkCaption, string pLinkDescription, string pPictureURL = null, FacebookDelegate<IShareResult> pCallback = null)
    {
        // Short form: sends no recipient id and no media source, and a null picture URL is passed
        // on as a null Uri.
        FB.FeedShare(string.Empty, new Uri(pLinkURL), pLinkName, pLinkCaption, pLinkDescription, pPictureURL != null ? new Uri(pPictureURL) : null, string.Empty, pCallback);
    }

    public void FeedShare(string pIds, string pLinkURL, string pLinkName, string pLinkCaption, string pLinkDescription, string pPictureURL, string pMediaSource, FacebookDelegate<IShareResult> pCallback = null)
    {
        // Full form: every argument is passed through, and pPictureURL is required because it is
        // always wrapped in a Uri.
        FB.FeedShare(pIds, new Uri(pLinkURL), pLinkName, pLinkCaption, pLinkDescription, new Uri(pPictureURL), pMediaSource, pCallback);
    }

    /// <summary>
    /// Maps the FbInviteData fields onto FB.AppRequest's arguments in order.
    /// </summary>
    public void SendInviteToFriends(FbInviteData pdata, StatusCallBack pAppCallBack)
    {
        AppInviteFriendCallBack = pAppCallBack;
        FB.AppRequest(pdata.message,
            pdata.to,
            pdata.filters,
            pdata.excludeIds,
            pdata.maxRecipients,
            pdata.data,
            pdata.title,
            OnInviteCallBack);
    }

    /// <summary>
    /// Reports only when the raw result carries did_complete, using its bool; without that field no
    /// callback fires. The callback field is not cleared here, so it stays set until the next
    /// SendInviteToFriends replaces it.
    /// </summary>
    void OnInviteCallBack(IAppRequestResult result)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log(result.RawResult);
        }
        JSONObject aResult = new JSONObject(result.RawResult);
        if (aResult.HasField("did_complete"))
        {
            if (AppInviteFriendCallBack != null)
            {
                bool status = aResult.GetField("did_complete").b;
                if (status)
                {
                    AppInviteFriendCallBack("true");
                }
                else
                {
                    AppInviteFriendCallBack("false");
                }
            }
        }
    }

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. Waiting for the end of the frame lets
    /// ReadPixels copy the finished frame from the screen.
    /// </summary>
    public IEnumerator TakeScreenshot(FacebookDelegate<IGraphResult> pShareCallBack)
    {
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        // Uses RGB24 without mipmaps at full screen size. The texture is destroyed once encoded,
        // since only the PNG bytes are uploaded.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");
        // Uploads the PNG as the multipart field image to me/photos; pShareCallBack receives the
        // Graph result.
        FB.API("me/photos", HttpMethod.POST, pShareCallBack, wwwForm);
    } 

    /// <summary>
    /// Sorts in place by Score, highest first, swapping whenever a later entry beats position i.
    /// For example, scores 3,7,5 become 7,3,5 after i=0 and 7,5,3 after i=1.
    /// </summary>
    void ShortScoreList(List<FBPlayerInfo> pList)
    {
        for (int i = 0; i < pList.Count; i++)
        {
            for (int j = i + 1; j < pList.Count; j++)
            {
                if (pList[i].Score < pList[j].Score)
                {
                    FBPlayerInfo aInfo = pList[i];
                    pList[i] = pList[j];
                    pList[j] = aInfo;
                }
            }
        }
    }
    #endregion

    #region Publish Action Functions
    public bool _IsPublishAccess()
    {
        // True only when the current access token lists publish_actions among its granted
        // permissions.
        return AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions");
    }

    public void DoLogInWithPublishAccess(FacebookDelegate<ILoginResult> pCallBack)
    {
        List<string> aPermissionList = new List<string>();
        aPermissionList.Add("publish_actions");
        // Logs the raw result, the user id and the granted permissions, then forwards the result
        // to pCallBack if one was given.
        FB.LogInWithPublishPermissions(aPermissionList, result =>
        {
            Debug.Log(result.RawResult);
            Debug.Log("Logged in with ID: " + AccessToken.CurrentAccessToken.UserId + "\nGranted Permissions: " + Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));
            if (pCallBack != null) pCallBack(result);
        });
    }

    /// <summary>
    /// Posts the score when publish permission is held; otherwise it asks for the permission and
    /// retries. The retry re-checks the permission, so if it is still missing another publish login
    /// is requested.
    /// </summary>
    public void PublishScore(int score) //auth: publish_actions
    {
        if (_IsPublishAccess())
        {
            var aPublishParam = new Dictionary<string, string>();
            aPublishParam["score"] = score.ToString();
            FB.API("/me/scores", HttpMethod.POST, result =>
            {
                Debug.Log("PostScore Result: " + result.RawResult);
            }, aPublishParam);
        }
        else
        {
            //Log in with publish permission Access
            //if (_IsPublishAccess()) then call our current function
            DoLogInWithPublishAccess(result =>
            {
                PublishScore(score);
            });
        }
    }

    /// <summary>
    /// Logs the raw result, and the error when there is one.
    /// </summary>
    void ScorePublishCallBack(IResult result)
    {
        Debug.Log("ScorePublishCallBack" + result.RawResult);
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            return;
        }
        Debug.Log(result.RawResult);
    }

    /// <summary>
    /// Same permission-then-retry flow as PublishScore, posting the achievement id to
    /// /me/achievements.
    /// </summary>
    public void SendAchievement(string pAchID)
    {
        if(_IsPublishAccess())
        {
            var aPublishParam = new Dictionary<string, string>();
            aPublishParam["achievement"] = pAchID;
            FB.API("/me/achievements", HttpMethod.POST, result =>
            {
                Debug.Log("PostScore Result: " + result.RawResult);
            }, aPublishParam);
        }
        else
        {
            //Log in with publish permission Access
            //if (_IsPublishAccess()) then call our current function
            DoLogInWithPublishAccess(result =>
            {
                SendAchievement(pAchID);
            });
        }
    }
    #endregion
}

/// <summary>
/// Bundles the arguments that SendInviteToFriends forwards to FB.AppRequest; maxRecipients defaults
/// to 20.
/// </summary>
public class FbInviteData
{
    public OGActionType eActionType;
    //facebook id 
    public IEnumerable<string> to;// share only with those friends
    public IEnumerable<object> filters;// attach filters
    public IEnumerable<string> excludeIds;
    public string message = string.Empty;
    public int maxRecipients = 20;
    public string RedirectUrl = string.Empty;
    public string data = string.Empty;
    public string title = string.Empty;
}
