/*
 * Runs the restore popup, where a returning player chooses between progress saved in the cloud and
 * progress on the device. Start sets the restore flags, initializes PlayFab with _TitleId and logs
 * in one second later with the Facebook player id. For a new account, ResetDataID runs, the popup
 * is removed and a score of 0 is published. For an older account, GetData requests the cloud best
 * score and total runs 1.5 seconds later, and Update then copies local and cloud values into the
 * comparison labels every frame. Two seconds after any successful login the overlay hides and the
 * buttons are enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestoreHandler : GUIItemsManager
{
	public Text _TBestScore;
    public GameObject _LoginButton;
    public GameObject _PlayerStats;

    public Image _FaceBookUserPics;
    public Text _TFaceBookUserName;
    private int testint;

    public Text _text;

    public GameObject _FbInviteFriendPanelBg;
    public GameObject _FbLoginButton;
    public GameObject _FbInviteFriendPanel;

    public GUIAnimator _SelectionPanelAnimator;

    [SerializeField]
    private int miFbFriendNo;
    private int mLoadedFriendsCount;

    public FriendsPanelHandler _sFriendsPanelHandler;

    public string _TitleId;

    public Text _LocalTotalScore;
    public Text _LocalHighScore;
    public Text _CloudTotalScore;
    public Text _CloudHighScore;

    public GameObject _LoadingBar;

    public eLoadingBarState _eLoadingBarState;

    public GameObject _NewUsers;
    public GameObject _OldUser;
    public GameObject _LoadingBeforePafeLoad;

    public enum eLoadingBarState
	{
		None,
		PreState,
		NormalState,
		RestorePostState,
		ContinueState,
		NotReady,
	}

    /// <summary>
    /// Indexes 0 and 1 are enabled by ServerLoadDataUpdate; index 0 is also hidden when the cloud
    /// data cannot be read.
    /// </summary>
    public GameObject[] _Button;

	// Use this for initialization
	void Start ()
	{
		BeginEntry();
		GameEventHandler.Instance.GameEvent = eGameEvents.None;
        GameHandler.instance.GetPlayerRef.StartPlayingIdle();

		if(!CFBHelper.Instance.IsFBEnabled)
		{
			// With Facebook disabled, the second animation state of the selection panel is moved
			// to x = 0.
			_SelectionPanelAnimator._GUIAnimationState[1]._Position.x = 0;
		}
		BeginEntry(OnEntryComplete);
		CPlayFabHelper.Instance.Initialize(_TitleId);
		// Login is delayed 1 second through Invoke by name, after Initialize has received the
		// title id.
		Invoke("PLayfabLogin",1f);
        Debug.Log("LOginPressed");
        // PlayerStatusCanvas checks _RestoreScreen before acting on Escape; each button in
        // OnSelectedEvent clears it again.
        PlayerPrefs.SetInt("NeedRestore", 1);
        GuiHandler.instance._RestoreScreen = true;
	}

    /// <summary>
    /// Set by GetData and never cleared, so from then on Update rewrites the four score labels
    /// every frame and picks up the cloud values once the callback stores them.
    /// </summary>
    bool mGetData;

    void Update()
    {
        if (mGetData)
        {
            UpdateText();
        }
    }

    void OnLogInCall()
	{
      SetFbFriendPanel();
	}

	void GetData()
	{
		CPlayFabHelper.Instance._UserData.GetUserData( GetUserDataCallBack);
        _eLoadingBarState = RestoreHandler.eLoadingBarState.None;
        // The labels start refreshing right after the request, before the callback, so the cloud
        // labels show whatever PlayerPrefAndPlayFebHandler already holds until it answers.
        mGetData = true;
	}

	void PLayfabLogin()
	{
		CPlayFabHelper.Instance.Login(PlayFabCallback, CFBHelper.Instance.PlayerInfo.id);
	}

	void GetUserDataCallBack(bool pSuccess,string pStr)
	{
		if(pSuccess)
		{
		  Debug.Log("Restored");

		  // "Best" goes to _MaxScore and "TotalRunScoredAll" to _TotalScore. testint is
		  // overwritten before display, so _text shows the total.
		  testint = CPlayFabHelper.Instance._UserData.GetIntForKey("Best");
          Debug.Log("testInt" + testint);
          PlayerPrefAndPlayFebHandler.instance._MaxScore = testint;
          testint = CPlayFabHelper.Instance._UserData.GetIntForKey("TotalRunScoredAll");
          Debug.Log("testInt" + testint);
          PlayerPrefAndPlayFebHandler.instance._TotalScore = testint;
           _text.text = testint.ToString();
		}
		else 
		{
			Debug.Log("Login is true + Call back is true + can not get the user data"+pStr);
			// Without the cloud values there is nothing to restore, so Restore is not offered.
			_Button[0].SetActive(false);
		 
		}
	}

	public void PlayFabCallback(bool bSuccess,string result)
    {
        if (bSuccess)
        {
            if (result == "new account")
            {
                PlayerPrefs.SetString("Previousid", "fff" + Social.localUser.userName);
                CPlayFabHelper.Instance._UserData.mJsonData.Clear();
                // For a new account, ResetDataID runs, the popup is removed at once and a score of
                // 0 is published.
                ResetDataID();
                GuiHandler.instance.RemoveRestorePopUp();
                CFBHelper.Instance.PublishScore(0);
                _eLoadingBarState = eLoadingBarState.None;
            }
            else
            {
                Debug.Log("OlderAccount");
                Invoke("GetData", 1.5f);
                _OldUser.SetActive(true);
            }

            // This is scheduled for every successful login, new or old. At 2 seconds it comes
            // after the 1.5 second GetData call.
            Invoke("ServerLoadDataUpdate", 2f);

        }
        else
        {
            Debug.Log("Login is true but call back is false");
        }
    }

    void ServerLoadDataUpdate()
    {
        _LoadingBeforePafeLoad.SetActive(false);
        _Button[0].GetComponent<Button>().enabled = true;
        _Button[1].GetComponent<Button>().enabled = true;

    }

	void SendDatatoServer()
	{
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

	private void SetFbFriendPanel()
	{
		
	}

	void OnDestroy()
	{
        // Destroying the popup triggers the achievement handler's MissionCheck.
        AcheiementHandler.Instance.MissionCheck();
	}

	public void OnEntryAnimationCompleted()
	{
	}

    /// <summary>
    /// Hides _LoginButton only when Facebook is enabled and no session exists.
    /// </summary>
    public void FaceBookLoad()
    {
    Debug.Log("FaceBook Login");
    
	  if(!CFBHelper.Instance.IsFBEnabled)
		  return;

    if(!CFBHelper.Instance.IsFBLoggedIn) 
    {
    	_LoginButton.SetActive(false);
    }
  }

  public override void OnSelectedEvent( GUIItem pItem )
	{
		SoundHandler.instance.ButtonSound(1);
		base.OnSelectedEvent(pItem);
		switch(pItem.name)
		{
		// Restore and Continue remove the popup through GuiHandler's Invoke after 1 second, while
		// Cross removes it at once; all three clear _RestoreScreen.
		case "Restore":
		    RestoreDataFromId();
			GuiHandler.instance.Invoke("RemoveRestorePopUp", 1);
            _eLoadingBarState = eLoadingBarState.RestorePostState;
            GuiHandler.instance._RestoreScreen = false;
            break;

		case "Continue":
			ResetDataID();
			GuiHandler.instance.Invoke("RemoveRestorePopUp", 1);
			_eLoadingBarState = eLoadingBarState.RestorePostState;
			GuiHandler.instance._RestoreScreen = false;
			break;

		case "Cross":
			ResetDataID();
			GuiHandler.instance.RemoveRestorePopUp();
			_eLoadingBarState = eLoadingBarState.None;
			GuiHandler.instance._RestoreScreen = false;
			break;
		}
	}

	void UpdateText()
	{
        _LocalTotalScore.text =GameHandler.instance._iTotalRunScoredAll.ToString();
        _LocalHighScore.text = DataHandler.BestScore.ToString();
        _CloudHighScore.text = PlayerPrefAndPlayFebHandler.instance._MaxScore.ToString();
        _CloudTotalScore.text = PlayerPrefAndPlayFebHandler.instance._TotalScore.ToString();
    }
	void RestoreDataFromId()
	{
		// After the cloud values are applied, the stats screen is refreshed through its public
		// Init when a GameObject named PlayerStatusCanvas exists, and then the main page is
		// refreshed.
		PlayerPrefAndPlayFebHandler.instance.RestoreValueFromId();
        if(GameObject.Find("PlayerStatusCanvas")!=null)
        {
        GameObject.Find("PlayerStatusCanvas").GetComponent<PlayerStatusCanvas>().Init();
        }
        GuiHandler.instance.RefreshMainPage();
	}

	void ResetDataID()
	{
		// Clears the stored id data on the device and refreshes the main page.
		PlayerPrefAndPlayFebHandler.instance.ResetEmailIdDataFromDevice();
		GuiHandler.instance.RefreshMainPage();
	}
}
