/*
 * Drives the player statistics screen. On Awake it copies lifetime batting totals from GameHandler
 * and DataHandler into the labels and works out the strike rate and average. On Start it runs the
 * base entry sequence and, if a Facebook login was remembered in PlayerPrefs, shows the cached
 * profile picture and name. Button presses arrive through OnSelectedEvent, which sends the player
 * back to the menu, logs in, logs out or shares a feed post. A successful login loads leaderboard
 * friends first, and loads non-playing friends only when that callback reports "true". The
 * "FBLogin" flag written on login and logout is what Start reads on the next visit.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button presses reach this class through its override of GUIItemsManager.OnSelectedEvent, and the
/// entry sequence comes from the inherited BeginEntry.
/// </summary>
public class PlayerStatusCanvas : GUIItemsManager
{
	public Text _TPlayerName;
	public InputField _IInputfield;
	public Text _TTotalMatchText;
	public Text _TTotalScoreText;
	public Text _TBestScoreText;
	public Text _TAverageText;
	public Text _TTotalBallFaced;
	public Text _TStrikeRate;
	public Text _T100Text;
	public Text _T50Text;
	public Text _TTotalFour;
	public Text _TTotalSix;
	public Text _TBestScore;
	public GameObject _PlayerStats;

	/// <summary>
	/// _FaceBookUserPics and the placeholder _FaceBookUserPicsDummy are switched as a pair:
	/// whenever the Facebook picture is shown, the placeholder is hidden.
	/// </summary>
	public Image _FaceBookUserPics;
	public Image _FaceBookUserPicsDummy;
	public Text _TFaceBookUserName;

	private int testint;

	public Text _text;

	public GameObject _FbInviteFriendPanelBg;
	public GameObject _FbLoginButton;
	public GameObject _FbInviteFriendPanel;
	public GameObject _ShareBtn;

	public GUIAnimator 		_SelectionPanelAnimator;

	[SerializeField]
	private int 			miFbFriendNo;
	private int 			mLoadedFriendsCount;

	public FriendsPanelHandler 	_sFriendsPanelHandler;

	public string 				_TitleId;

    public GameObject _Login;
    public GameObject _LogOut;
    public GameObject _Player;
    public GameObject _PlayerLogout;

	/// <summary>
	/// The base handler runs first and the button sound plays for every item; then the GameObject
	/// name of the item picks the action, and names not listed here do nothing more.
	/// </summary>
	public override void OnSelectedEvent( GUIItem pItem )
	{
		base.OnSelectedEvent(pItem);
		SoundHandler.instance.ButtonSound(1);
		switch(pItem.name)
		{
		case "BackButton":
			GuiHandler.instance.LoadMenuScreen();
            // Leaving the screen, by this button or by Escape in Update, also asks the external
            // interface to hide the banner ad.
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
			break;
		case "LoginButton":
			// Login is asynchronous, so the UI changes wait for FBLoginCallBack.
			CFBHelper.Instance.LogIn(FBLoginCallBack);
			break;
		case "LogOutButton":
			FaceBookLogOut();
			break;
		case "ShareButton":
			ShareFeed();
			GoogleAnalyticsHandler.mInstance.PlayerStatsShare();
			break;
		}
	}

	/// <summary>
	/// pResponse is not read; the helper's IsFBLoggedIn decides, so a callback without a completed
	/// login changes nothing, including the "FBLogin" flag.
	/// </summary>
	private void FBLoginCallBack(string pResponse)
	{
		if(CFBHelper.Instance.IsFBLoggedIn)
		{
			_FbLoginButton.SetActive(false);
			_FbInviteFriendPanel.SetActive(true);

			//loading friends leaderboard list 	
			CFBHelper.Instance.LoadFBLeaderBoardFriends(FBLeaderboardFriendsCallBack, 10);

			GuiHandler.instance.RestorePopUp();

            _FaceBookUserPics.sprite = CFBHelper.Instance.PlayerInfo.Image;
            _TPlayerName.text = CFBHelper.Instance.PlayerInfo.Name.ToString();
            _FaceBookUserPics.gameObject.SetActive(true);
            _FaceBookUserPicsDummy.gameObject.SetActive(false);

            // Storing 1 lets Start show the Facebook picture and name on a later visit without a
            // fresh login.
            PlayerPrefs.SetInt("FBLogin", 1);
		}
	}

	/// <summary>
	/// Only the exact string "true" continues the chain; any other response stops after the
	/// leaderboard load. Both loads ask for 10 friends.
	/// </summary>
	private void FBLeaderboardFriendsCallBack(string pResponse)
	{
		if(pResponse.Equals("true"))
		{
		//	loading non playing friends list
			CFBHelper.Instance.LoadNonPlayingFriends(FBNonPlayingFriendsCallBack, 10);
		}
	}

	private void FBNonPlayingFriendsCallBack(string pResponse)
	{
	}
	/* 
   * Facebook Methods
   */
  private void FaceBookLogOut()
  {
    Debug.Log("FaceBook Login");
    
	  if(!CFBHelper.Instance.IsFBEnabled)
		  return;

    if(CFBHelper.Instance.IsFBLoggedIn) 
    {
        CFBHelper.Instance.LogOut(null);
        _TFaceBookUserName.text = DataHandler.CurrentPlayerName;
        _FbLoginButton.SetActive(true);
        _LogOut.SetActive(false);
        _Player.SetActive(false);
        _PlayerLogout.SetActive(true);

	   // Resetting both flags stops Start from showing the Facebook profile next time and clears
	   // the "NeedRestore" value that RestoreHandler sets to 1.
	   PlayerPrefs.SetInt("NeedRestore",0);
       PlayerPrefs.SetInt("FBLogin", 0);
    }
  }


	/// <summary>
	/// The caption carries DataHandler.BestScore, e.g. a best of 87 gives "Can You Beat My Score 87
	/// ?". All five fields go to the helper's FeedShare.
	/// </summary>
	public void ShareFeed()
	{
		string tLink =string.Empty;
        string contentURL = "https://play.google.com/store/apps/details?id=com.dumadugames.gp.slogcricket&hl=en";
        string contentTitle = "Slog Cricket – Unlimited Hits";
        string contentDescription = "Try it Out. You Will Love it";
        string contentCaption="Can You Beat My Score " +DataHandler.BestScore + " ?";
        string imageURL="https://images.example/slog_share.jpg";
        string tPopup_Message = string.Empty;
        CFBHelper.Instance.FeedShare(contentURL,contentTitle,contentDescription,contentCaption,imageURL);
	}
	
	void UpdateButtonStats()
	{
		
	}

	void Update()
	{
		// Escape is ignored while GuiHandler._RestoreScreen is set. RestoreHandler raises that
		// flag in its Start and lowers it when one of its buttons is pressed.
		if(Input.GetKeyDown(KeyCode.Escape) && !GuiHandler.instance._RestoreScreen)
		{
			GuiHandler.instance.LoadMenuScreen();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		}
	}

	void PLayfabLogin()
	{
		// The Facebook player id is the identifier for the PlayFab login, and the result goes to
		// PlayFabCallback.
		CPlayFabHelper.Instance.Login(PlayFabCallback, CFBHelper.Instance.PlayerInfo.id);
	}

	void GetUserDataCallBack(bool pSuccess,string pStr)
	{
		if(pSuccess)
		{
		  Debug.Log("Restored");

		  // On success the cloud "Best" key is read and shown in _text; a failure is only logged.
		  testint = CPlayFabHelper.Instance._UserData.GetIntForKey("Best");
          Debug.Log("testInt" + testint);
		  _text.text = testint.ToString();
		}
		else 
		{
			Debug.Log("Login is true + Call back is true + can not get the user data"+pStr);
		 
		}
	}

	public void PlayFabCallback(bool bSuccess,string result)
	{
		if(bSuccess)
		{
			    // A "new account" result stores a "Previousid" value built from the platform's
			    // local user name and clears the cached JSON user data. Any other successful
			    // result schedules RestoreData by name after 2 seconds.
			    if(result == "new account")
			    {
			    	PlayerPrefs.SetString("Previousid", "fff"+Social.localUser.userName);
           CPlayFabHelper.Instance._UserData.mJsonData.Clear();
         }
        else
        {
        	Debug.Log("OlderAccount");
            Invoke("RestoreData",2f);
	    }
		}
		else 
		{
			Debug.Log("Login is true but call back is false");
		}
	}

	void SendDatatoServer()
	{
		// Pushes the local user data to PlayFab; CheckSynchStatus only logs the outcome.
		CPlayFabHelper.Instance._UserData.SyncDataToServer(CheckSynchStatus);
	}

	void CheckSynchStatus(bool Successs,string pStr)
	{
		if(Successs)
		{
		  Debug.Log("DataSynchToServerSuccessFully");
		} 
		else 
		{
		 Debug.Log("DataSynchFailsed");
		}
	}

	/// <summary>
	/// Runs when the entry sequence registered in Start finishes. With Facebook disabled the friend
	/// panel is left as it was.
	/// </summary>
	private void OnEntryComplete()
	{
		if(!CFBHelper.Instance.IsFBEnabled)
			return;

		SetFbFriendPanel();
	}

	private void CallBackFunction()
	{
	
	}

	private void NewFriendsCallBack()
	{
	}

	/// <summary>
	/// The invite panel is shown in both states. Logged out, it offers the login button and the
	/// local player name; logged in, it hides the button and shows the Facebook picture and name.
	/// </summary>
	private void SetFbFriendPanel()
	{
        Debug.Log("Resetvalue");

		if(!CFBHelper.Instance.IsFBLoggedIn)
		{
            _FbLoginButton.SetActive(true);
            _FbInviteFriendPanel.SetActive(true);

            _TFaceBookUserName.text = DataHandler.CurrentPlayerName;
		}
		else
		{
			_FbInviteFriendPanel.SetActive(true);

			_FbLoginButton.SetActive(false);
			_FaceBookUserPics.sprite = CFBHelper.Instance.PlayerInfo.Image;
			_TPlayerName.text = CFBHelper.Instance.PlayerInfo.Name.ToString();
		}
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// A Facebook session takes priority: the locally entered name is shown only while no session
	/// exists.
	/// </summary>
	public void OnNameChange()
	{
    if (!CFBHelper.Instance.IsFBLoggedIn)
    {
        _TPlayerName.text=DataHandler.PlayerName;
    }
	}

	// Use this for initialization
	void Awake()
	{
		// Awake runs before Start, so the figures and name are filled before the entry sequence
		// begins.
		Init();
		OnNameChange();
		GoogleAnalyticsHandler.mInstance.PlayerStatsScreenNative();
	}

	/// <summary>
	/// Public so RestoreHandler can call it again after applying cloud values, which refreshes the
	/// figures without reloading the screen.
	/// </summary>
	public void Init()
	{
		_TTotalMatchText.text = GameHandler.instance._iTotalMatch.ToString();
		_TTotalScoreText.text = GameHandler.instance._iTotalRunScoredAll.ToString();
		_TBestScoreText.text = string.Empty+DataHandler.BestScore;
		_TTotalBallFaced.text = GameHandler.instance._iTotalBallFacedAll.ToString();
		// Strike rate is runs per 100 balls, e.g. 150 runs from 120 balls gives 150*100/120 =
		// 125.00. With zero balls faced it shows "--" instead of dividing by zero.
		if(GameHandler.instance._iTotalBallFacedAll != 0)
		{
			float strikeRate = ((float)GameHandler.instance._iTotalRunScoredAll * 100)/(float)GameHandler.instance._iTotalBallFacedAll;
			_TStrikeRate.text = strikeRate.ToString("f2");
		}
		else
			_TStrikeRate.text = "--";
		string tAverage;
		// Average is runs per match, e.g. 150 runs over 4 matches gives 37.50; zero matches shows
		// "--".
		if(GameHandler.instance._iTotalMatch   != 0)
			tAverage = (((float)GameHandler.instance._iTotalRunScoredAll)/(float)GameHandler.instance._iTotalMatch).ToString("f2");
		else
		 tAverage = "--";
		_TAverageText.text = tAverage;
		_T100Text.text = GameHandler.instance._iCentury.ToString();
		_T50Text.text = GameHandler.instance._iHalfCentury.ToString();
		_TTotalSix.text = GameHandler.instance._iTotalSixHittedAll.ToString();
		_TTotalFour.text = GameHandler.instance._iTotalFourHittedAll.ToString();
	}

	void Start()
	{
    _Login.SetActive(false);
    _LogOut.SetActive(false);

    // BeginEntry is called twice, once without a callback and once with one; only the second
    // registers OnEntryComplete.
    BeginEntry();
    BeginEntry(OnEntryComplete);

    // GetInt returns 0 for a key that was never set, so a first run keeps the placeholder picture.
    if(PlayerPrefs.GetInt("FBLogin") == 1)
    {
      _FaceBookUserPics.sprite = CFBHelper.Instance.PlayerInfo.Image;
      _TPlayerName.text = CFBHelper.Instance.PlayerInfo.Name.ToString();
            _FaceBookUserPics.gameObject.SetActive(true);
            _FaceBookUserPicsDummy.gameObject.SetActive(false);
    }

		CustomConditions();
	}

	/// <summary>
	/// Only the Custom build type changes anything here, hiding sharing, the login button and the
	/// invite panel; the other listed types leave the screen as it is.
	/// </summary>
	void CustomConditions()
	{
		switch (ExternalInterfaceHandler.Instance.BuildType)
		{
		case eEXTERNAL_Build_Type.Free:
			break;
		case eEXTERNAL_Build_Type.Premium:
			break;
		case eEXTERNAL_Build_Type.Custom:
			_ShareBtn.SetActive(false);
			_FbLoginButton.SetActive(false);
			_FbInviteFriendPanel.SetActive(false);
			break;
		case eEXTERNAL_Build_Type.CustomWithQuit:
			break;
		case eEXTERNAL_Build_Type.CustomWithIAP:
			break;
	     case eEXTERNAL_Build_Type.FreeWithOutIAP:
		   break;
	     case eEXTERNAL_Build_Type.FreeWithAlphonso:
		   break;
		}
	}

	public void OnCompleteEditing()
	{
		// The input text goes to the label first and then to DataHandler.PlayerName, which
		// OnNameChange reads.
		_TPlayerName.text = _IInputfield.text;
		DataHandler.PlayerName = string.Empty+_TPlayerName.text;
		Debug.Log("Player name from data handler:" + DataHandler.PlayerName);
	}
}
