/*
 * Drives the main menu screen: it sets up menu buttons, social login panels and the cloud save
 * service at start, then routes button presses by object name to other screens or to external
 * requests. Start runs two BeginEntry passes; the second calls OnEntryComplete, which hides
 * buttons for custom build types and opens the friends panel. Friend loading runs through
 * CFBHelper callbacks into the FriendsPanelHandler. Update pins the scroller, shows the first-run
 * bowler details once, repeats a remembered login and turns Escape into a quit request. Delayed
 * Invoke calls share flags like DataHandler._Login with Update.
 */
using UnityEngine;
using CommunityLib;
using UnityEngine.UI;
using Facebook.Unity;
using PlayFab.ClientModels;
using PlayFab;

public class MainMenuScript : GUIItemsManager {

	public Text _TBestScore;
    public GameObject _LoginButton,_PlayerStats,_InstructionText;
	public Image _FaceBookUserPics;
	public Text _TFaceBookUserName;

    /// <summary>
    /// Holds the "Best" value from cloud user data; it is 0 until GetUserDataCallBack fills it, so
    /// Start first shows 0 in _text.
    /// </summary>
    int testint;
    public Text _text;

	public FriendsPanelHandler _scrFriendsPanelHandler;
	public GameObject _FbInviteFriendPanelBg,_FbLoginButton,_FbInviteFriendPanel;

	public GUIAnimator _SelectionPanelAnimator;

	[SerializeField]
	private int	miFbFriendNo;

	private int mLoadedFriendsCount;

	public FriendsPanelHandler _sFriendsPanelHandler;

	public string _TitleId;

    public GameObject _Scroller;

    /// <summary>
    /// Scroller base value used by Test; LoadScrollerInit replaces the default of 23.
    /// </summary>
    public float _ScrollerValue=23;

    public Texture[] _LoadingTexture;
   /// <summary>
   /// Loading frame index, recomputed in Start and in every Update from elapsed time.
   /// </summary>
   int mi_FrameValue;

    public int _FrameCount;

    public Material _LoadingBarMaterils;

    bool mBatActive;

    public RectTransform _PlayBtn;

    public GameObject _AchievementButton,_LeaderBoardButton,_SettingBtn,_MissionBtn,_StatsBtn;

	void Start () {
        _text.text = testint.ToString();
        BeginEntry (null);

		GameEventHandler.Instance.GameEvent = eGameEvents.None;
		GameHandler.instance.GetPlayerRef.StartPlayingIdle();

		_TBestScore.text = "" + DataHandler.BestScore;

        // Hides every custom button from index 3 on; CustomDisable or CustomQuitDisable later
        // reveals index 3 or 4 for custom builds.
        for (int index = 3; index < mCustomButtons.Length; index++)
        {
            mCustomButtons[index].SetActive(false);
        }



        // Without this feature, the second state of the selection panel animation is moved to x =
        // 0 before the entry animation runs.
        if (!CFBHelper.Instance.IsFBEnabled) {
			_SelectionPanelAnimator._GUIAnimationState[1]._Position.x = 0;
		}
		FaceBookLoad ();

		BeginEntry(OnEntryComplete);

        mBatActive = true;
        // The product is taken before the modulo, then truncated: Time.time 2.5 with _FrameCount
        // 10 and 8 textures gives 25 % 8 = 1.
        mi_FrameValue = (int)(Time.time * _FrameCount % _LoadingTexture.Length);

        // After 2 seconds DataHandler._Login is cleared, which closes the window for the repeated
        // login in Update unless something sets it again.
        Invoke("LoadingDummyEventReset",2);
        Invoke("TestLoading",1.5f);

        GoogleAnalyticsHandler.mInstance.MainPageScreenNative();

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;

        CPlayFabHelper.Instance.Initialize(_TitleId);


        SoundHandler.instance.UpdateSound(SoundHandler.eBgSoundStates.MainMenu);
    }

    void CustomConditions()
    {
           // Only the custom build types change the menu; the other cases leave it as Start set
           // it.
           switch(ExternalInterfaceHandler.Instance.BuildType)
            {
                case eEXTERNAL_Build_Type.Free:

                break;
                case eEXTERNAL_Build_Type.Premium:

                break;
                case eEXTERNAL_Build_Type.Custom:
                    CustomDisable();
                break;
                case eEXTERNAL_Build_Type.CustomWithQuit:
                    CustomQuitDisable();
                break;
            case eEXTERNAL_Build_Type.CustomWithIAP:
                CustomDisable();
                break;
            case eEXTERNAL_Build_Type.FreeWithOutIAP:

                break;
            case eEXTERNAL_Build_Type.FreeWithAlphonso:
                break;
        }
    }
    void CustomDisable()
    {
        _AchievementButton.SetActive(false);
        _LeaderBoardButton.SetActive(false);
        _LoginButton.SetActive(false);
        _InstructionText.SetActive(false);
        mCustomButtons[3].SetActive(true);
        // With 5 custom buttons this hides indices 0 to 2, so index 3 stays shown and index 4
        // stays hidden from Start.
        for (int index = 0; index < mCustomButtons.Length-2; index++)
        {
            mCustomButtons[index].SetActive(false);
        }

        _PlayBtn.anchoredPosition = new Vector2(0, 240);
    }
    void CustomQuitDisable()
    {
        _AchievementButton.SetActive(false);
        _LeaderBoardButton.SetActive(false);
        _LoginButton.SetActive(false);
        _InstructionText.SetActive(false);
        mCustomButtons[4].SetActive(true);
        // With 5 custom buttons this hides indices 0 to 3, leaving only index 4 shown.
        for (int index = 0; index < mCustomButtons.Length-1; index++)
        {
            mCustomButtons[index].SetActive(false);
        }

        _PlayBtn.anchoredPosition = new Vector2(0, 240);
    }
    void OnLogInCall()
	{
		SetFbFriendPanel ();
		SetFbFriendPanelAtLoadEvent ();
	}

    void LoadLogin()
    { 

    }

    void PLayfabLogin()
    {
       
    }

    /// <summary>
    /// Called with the result of a cloud user data request; on success the stored "Best" value is
    /// shown in _text.
    /// </summary>
    void GetUserDataCallBack(bool pSuccess, string pStr)
    {
        if (pSuccess == true)
        {
            
            Debug.Log("Restored");
            testint = CPlayFabHelper.Instance._UserData.GetIntForKey("Best");
            Debug.Log("testInt" + testint);
            _text.text = testint.ToString();
          
        }
        else
        {
            Debug.Log("Login is true + Call back is true + can not get the user data" + pStr);
        }
    }

    public void PlayFabCallback(bool bSuccess, string result)
    {
        if (bSuccess)
        {
            {
                // A new account stores a PlayerPrefs id built from the local social user name and
                // empties the local JSON user data, so nothing old is synced up.
                if (result == "new account")
                {    
                    PlayerPrefs.SetString("Previousid", "fff"+Social.localUser.userName);

                    CPlayFabHelper.Instance._UserData.mJsonData.Clear();
                }

                else
                {

                    Debug.Log("OlderAccount");
                    // For an existing account, RestoreData is scheduled by name after a 2 second
                    // delay.
                    Invoke("RestoreData",2);
                   
                }
            }
        }

        else
        {
            Debug.Log("Login is true but call back is false");
        }
    }
    void SendDatatoServer()
    {
        // Pushes the local user data to the server; CheckSynchStatus only logs the result.
        CPlayFabHelper.Instance._UserData.SyncDataToServer(CheckSynchStatus);

    }
    void CheckSynchStatus(bool Successs, string pStr)
    {
        if(Successs==true)
        {
            Debug.Log("DataSynchToServerSuccessFully");
        }

        else
        {
            Debug.Log("DataSynchFailsed");
        }
    }
    /// <summary>
    /// Passed to the second BeginEntry in Start as its completion callback.
    /// </summary>
    void OnEntryComplete () {
		
        CustomConditions();

        if (!CFBHelper.Instance.IsFBEnabled) {
			return;
		}

		_FbInviteFriendPanelBg.SetActive (true);
		SetFbFriendPanel ();
	}

	void CallBackFunction(){

	}

	void SetFbFriendPanel()
	{
	}

	void SetFbFriendPanelAtLoadEvent()
	{
	}

	void OnDestroy()
	{
	}

	public	void OnEntryAnimationCompleted()
	{
	}

	public	void FaceBookLoad()
	{

		if (!CFBHelper.Instance.IsFBEnabled) {
			return;
		}
			
		// When already logged in, the login button is swapped for the invite panel and up to 20
		// leaderboard friends are requested.
		if (CFBHelper.Instance.IsFBLoggedIn) {
			
			_FbLoginButton.SetActive (false);
			_FbInviteFriendPanel.SetActive (true);
			CFBHelper.Instance.LoadFBLeaderBoardFriends (FBLeaderboardFriendsCallBack, 20);
		} else {

			_FbLoginButton.SetActive (true);
			_FbInviteFriendPanel.SetActive (false);
		}
	}

    public override void OnBackButtonPressed()
    {
        Debug.Log("BackButton");
    }

	public override void OnSelectedEvent(GUIItem pItem)
	{
		// Plays the click sound and runs the base handling before routing on the GameObject name,
		// so renaming a button in the scene breaks its case here.
		SoundHandler.instance.ButtonSound(1.0f);
		base.OnSelectedEvent(pItem);
		switch (pItem.name)
		{

		case "PlayButton":

			// What Play does depends on the current scene: the game scene opens the missions
			// screen at page 0 and deactivates gameplay objects, the tutorial scene starts play at
			// once.
			switch (GameSceneManager.Instance._eCurrentScene)
			{
				case GameSceneManager.eCurrentScene.Game:

                        GuiHandler.instance.isPlayButtonClick = true;
    			        GuiHandler.instance.LoadMissionsScreen ();
			        GuiHandler.instance.LoadMissionBarPage (0);

					GameManager.mInstance.GamePlayActiveObject(false);
					GoogleAnalyticsHandler.mInstance.GamePlayPlaySession();
				break;

				case GameSceneManager.eCurrentScene.Tutorials:
					TutorialsPlay();
				break;
			}

		break;

		case "SettingButton":

			GuiHandler.instance.LoadSettingsScreen ();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,"", null);

		break;
			
		case "MissionButton":
			
			GuiHandler.instance.LoadMissionsScreen ();
			GuiHandler.instance.LoadMissionBarPage (0);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,"", null);
			
		break;

		case "StatsButton":
	
	    	GuiHandler.instance.LoadPlayerStatsScreen();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,"", null);
			
		break;
			
		case "LeaderBoardButton":
			// Shows the score board through the external interface; LoginStats receives the reply
			// and does nothing with it.
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Score, "", LoginStats);
		break;
			
		case "AchievementButton":
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Achievement, "", LoginStats);
		break;
			
		case "GooglePlayButton":

		break;

		case "RemoveAdsButton":
			break;
			
		case "LoginButton":
			CFBHelper.Instance.LogIn(FBLoginCallBack);
			break;
			
		case "InviteAllButton":
			Debug.Log ("Invite");
			CFBHelper.Instance.DoAppInvite("https://applink.example/invite", "https://images.example/app-icon.png",null);
			GoogleAnalyticsHandler.mInstance.HomePageInvite();
			break;

		case "ReturnToMenu":

			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, "", null);

		break;
		}

	}


	void InviteCallBack(string Response)
	{
		Debug.Log ("Failed Invite");
	}

	void TutorialsPlay()
	{
		GuiHandler.instance.TutorialsGamePlayScreen();
		
		// Sets the bowler animation and play state before firing the start and restart events,
		// then enables gameplay objects and starts the bowling animation.
		BowlerEditor.mInstance.ChangeBowlerAnimation ();

		GameManager.mInstance._eGameState=GameManager.eGameState.Play;
		EventManager.instance.GameStartTrigger ();
		EventManager.instance.GameRestartTrigger ();
		
		TestingEditorHandler.Instance.UpdateBowlerType();
		
		GameManager.mInstance.GamePlayActiveObject(true);

		GameHandler.instance.GetBowlerRef.GetComponent<BowlerHandler>().PlayBowlingAnimation();
	}

	void LoginStats(eEXTERNAL_REQ_TYPE pReqType,string pData,string pStatus)
	{

	}


	void FBLoginCallBack(string pResponse){
		
		// Only a real login changes the panels; the stored FBLogin flag lets Update log in again
		// later.
		if (CFBHelper.Instance.IsFBLoggedIn) {


			_FbLoginButton.SetActive (false);
			_FbInviteFriendPanel.SetActive (true);
			CFBHelper.Instance.LoadFBLeaderBoardFriends (FBLeaderboardFriendsCallBack, 20);

			PlayerPrefs.SetInt ("FBLogin", 1);
		}
	}

	void FBLeaderboardFriendsCallBack(string pResponse)
	{
		// The helper reports success with the string "true"; any other reply leaves the friend
		// panel unchanged.
		if (pResponse.Equals ("true")) {
			_scrFriendsPanelHandler.AddfriendInPanelList ();
		}
	}

	void FBNonPlayingFriendsCallBack(string pResponse)
	{
		if (pResponse.Equals ("true")) {
			_scrFriendsPanelHandler.AddfriendInPanelList ();

		}
	}

	public	void OnInviteCall(Transform pTrButton)
	{
		// The parent of the pressed button is passed, so the handler gets the friend row, not the
		// button.
		_scrFriendsPanelHandler.OnSelectedFriend (pTrButton.transform.parent);
	}

	public	void InviteAllFriends()
	{
		_scrFriendsPanelHandler.OnSelectedInviteAll();
	}

	public	void OnChallengeCall(Transform pTrButton)
	{
		_scrFriendsPanelHandler.OnChallengedFriend (pTrButton.transform.parent);
	}

	bool mLoadScrollerInit,mLoadScrollerUpdate;
  public  float _MePosition;
    void Test()
    {
        mLoadScrollerInit = true;
        Debug.Log("MePosition " + _MePosition);
      // Example: _ScrollerValue 23 and _MePosition 5 give ((23 - 10.86) - 3.5) / 2.172 ≈ 3.98, so
      // the target y is the current y minus about 3.98.
      Testvalue=  _Scroller.GetComponent<RectTransform>().position.y - (((_ScrollerValue - (2.172f * _MePosition)) - 3.5f) / 2.172f);  
        Invoke("LoadScrollerUpdate", 0.1f);
        mBatActive = false;
    }

    float Testvalue;

   

    public  void LoadScrollerInit(int pValue, int pMePosition)
    {
        Debug.Log("_ScrollerValue " + pValue);
        // _MePosition is set right after the Invoke call but before Test runs 0.3 seconds later,
        // so Test sees the new value.
        _ScrollerValue = pValue;

        

        Invoke("Test", 0.3f);
        _MePosition = pMePosition;
    }


   void  LoadScrollerUpdate()
    {
      
    }
   
    void Update()
    {
        // While this holds, each frame rewrites the scroller y to Testvalue, so a y set by
        // ChangeScrollerPosition is replaced on the next frame.
        if (mLoadScrollerInit && !mLoadScrollerUpdate)
        {
            _Scroller.GetComponent<RectTransform>().position = new Vector3(_Scroller.GetComponent<RectTransform>().position.x, Testvalue, _Scroller.GetComponent<RectTransform>().position.z);
        }
        mi_FrameValue = (int)(Time.time * _FrameCount % _LoadingTexture.Length);
        switch (GameSceneManager.Instance._eCurrentScene)
        {
            case GameSceneManager.eCurrentScene.Game:
                // PlayerPrefs returns 0 for a missing key, so the bowler details canvas appears on
                // the first Game scene visit and the saved 1 stops it later.
                if(PlayerPrefs.GetInt("Tutorials") == 0)
                {
                    GuiHandler.instance.LoadBowlerDetailsCanvas();
                    GameManager.mInstance.GamePlayActiveObject(false);
                    PlayerPrefs.SetInt("Tutorials", 1);
                }
                break;
            
            case GameSceneManager.eCurrentScene.Tutorials:
                
                break;  
        }

        // All three checks must pass; clearing DataHandler._Login afterwards makes this login run
        // once per time the flag is set.
        if (PlayerPrefs.GetInt("FBLogin") == 1 && DataHandler._Login == true && CFBHelper.Instance.IsFBLoggedIn == true)
        {
            CFBHelper.Instance.LogIn(FBLoginCallBack);
            _FbLoginButton.SetActive(false);
            _FbInviteFriendPanel.SetActive(true);

            DataHandler._Login = false;
        }

        // Escape sends the same quit request as the ReturnToMenu button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, "", null);
            }
    }

    bool test;
    void TestLoading()
    {
        test = true;
    }

    void LoadingDummyEventReset()
    {
        DataHandler._Login = false;
    }

   public void ChangeScrollerPosition(float pValue)
    {
        // The y position is -(pValue - 3) * 100: pValue 5 gives -200 and pValue 3 gives 0.
        _Scroller.GetComponent<RectTransform>().position = new Vector3(_Scroller.GetComponent<RectTransform>().position.x, -((pValue-3)*100), _Scroller.GetComponent<RectTransform>().position.z);
    }

   /// <summary>
   /// Button order matters: Start hides indices 3 and up, and the custom build handlers reveal
   /// index 3 or 4.
   /// </summary>
   public  GameObject[] mCustomButtons;
}
