/*
 * Shows the end-of-innings summary and its copy on the social panel, saves the previous and best
 * scores, and handles social login and friend invites. Start reads the finished innings from
 * GameHandler and writes scores to DataHandler before filling the labels, then clears
 * GameHandler's per-over counters. Friends load as a callback chain: leaderboard friends, then
 * non-playing friends, then the friends panel is filled. While the screen is open, Update resends
 * the max score until Escape or a button leaves it.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverCanvas : GUIItemsManager
{
    [SerializeField]
    public Text _TOversCount;
    [SerializeField]
    public Text _TBallCount;
    [SerializeField]
    public Text _TSixCount;
    [SerializeField]
    public Text _TStkRate;
    [SerializeField]
    public Text _TFourCount;
    [SerializeField]
    public Text _TBestCount;
    [SerializeField]
    public Text _TPresentscore;

	/// <summary>
	/// Copies of the summary labels above, filled with the same values by UpdateTexts and
	/// CalculateStrikeRate.
	/// </summary>
	public Text _TOversCountFB;
	[SerializeField]
	public Text _TBallCountFB;
	[SerializeField]
	public Text _TSixCountFB;
	[SerializeField]
	public Text _TStkRateFB;
	[SerializeField]
	public Text _TFourCountFB;
	[SerializeField]
	public Text _TBestCountFB;
	[SerializeField]
	public Text _TPresentscoreFB;



    private int _miTotalNoOfBalls;

    /// <summary>
    /// Despite the name, holds the balls from completed overs (overs times six), not the over
    /// count.
    /// </summary>
    private int _miOverCount;
    /// <summary>
    /// Best score as stored before this innings, so UpdateBestScore compares against the old
    /// record.
    /// </summary>
    private int _miBestScore;
    private float _mfStrkeRate;

    private GameHandler _ScrGameHandlerRef;

    public GameObject _GoMultiplier;
    public GameObject _GoScoreMultiplier;
    public GameObject _GoScoreMultiplierFB;

    public GameObject _FbInviteFriendPanelBg;
    public GameObject _FbLoginButton;

    public GameObject _FbInviteFriendPanel;
    public GUIAnimator _SelectionPanelAnimator;

    [SerializeField]
    int miFbFriendNo;

    int mLoadedFriendsCount;
    public FriendsPanelHandler _sFriendsPanelHandler;

    /// <summary>
    /// Time of the last max-score push; Update resends once more than 0.1 seconds have passed since
    /// it.
    /// </summary>
    float mf_Time;
	[SerializeField]
	public FriendsPanelHandler _scrFriendsPanelHandler;

	public GameObject _LoginButton;
	public GameObject _InstructionText;
	public GameObject _Title;



	void Awake () 
    {
        // Runs in Awake, before Start, so the full-screen ad and rating requests go out as the
        // screen is created.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3", null);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
    }

    // Use this for initialization
    void Start () 
    {
        BeginEntry();

        _ScrGameHandlerRef = GameHandler.instance;

        _miBestScore = DataHandler.BestScore;

        if (_ScrGameHandlerRef._bDoubleScore)
        {
            _GoScoreMultiplier.SetActive(true);
            _GoScoreMultiplierFB.SetActive(true);
        }
        else
        {
            _GoScoreMultiplier.SetActive(false);
            _GoScoreMultiplierFB.SetActive(false);
        }

        // Must run before UpdateTexts: it writes any new record to DataHandler.BestScore, which
        // the best label then reads.
        CheckForDoubleScore();

        CalculateStrikeRate();

        UpdateTexts();

        BeginEntry(OnEntryComplete);

        PlayerPrefAndPlayFebHandler.instance.SetMaxScore();

        mf_Time = Time.time;

        FaceBookLoad();

        // Resets GameHandler's per-over tallies now that the innings has ended; the summary totals
        // read above are left as they are.
        GameHandler.instance._OverTotalRuns = 0;
        GameHandler.instance._OverFour = 0 ;
        GameHandler.instance._OverSix = 0;
        GameHandler.instance._ContinuallySix = 0;
        // Hidden here so that only the Custom build, through CustomConditions, shows the title.
        _Title.SetActive(false);
        CustomConditions();
    }
    void CustomConditions()
    {
        // Only the Custom build changes the layout: it hides the login button and instruction text
        // and shows the title; all other cases leave it alone.
        switch (ExternalInterfaceHandler.Instance.BuildType)
        {
            case eEXTERNAL_Build_Type.Free:
                break;
            case eEXTERNAL_Build_Type.Premium:
                break;
            case eEXTERNAL_Build_Type.Custom:
                _LoginButton.SetActive(false);
                _InstructionText.SetActive(false);
                _Title.SetActive(true);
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

	public void FaceBookLoad()
	{
		
        // Nothing social is shown or loaded when the feature is disabled.
        if(!CFBHelper.Instance.IsFBEnabled)
		{
			return ;
		}

		if(CFBHelper.Instance.IsFBLoggedIn)
		{
			_FbLoginButton.SetActive(false);
			_FbInviteFriendPanel.SetActive(true);
			CFBHelper.Instance.LoadFBLeaderBoardFriends(FBLeaderboardFriendsCallBack, 50);
		}
		else
		{
			_FbLoginButton.SetActive(true);
			_FbInviteFriendPanel.SetActive(false);
		}
	}
    
    void SendServerData()
    {
		PlayerPrefAndPlayFebHandler.instance.SetMaxScore();
    }
    
    void OnLogInCall()
    {
        SetFbFriendPanel();
        SetFbFriendPanelAtLoadEvent();
    }

	void OnEntryComplete()
	{
		// Runs when the entry animation passed to BeginEntry finishes; shows the invite
		// background, then picks the login button or the invite panel.
		if(!CFBHelper.Instance.IsFBEnabled)
		{
			return ;
		}

 		_FbInviteFriendPanelBg.SetActive(true);
		SetFbFriendPanel();
	}
	 
	void SetFbFriendPanel()
    {
        // Both are hidden first so exactly one ends up visible: the login button when logged out,
        // the invite panel when logged in.
        _FbLoginButton.SetActive(false);
        _FbInviteFriendPanel.SetActive(false);

        if (!CFBHelper.Instance.IsFBLoggedIn)
        {
            _FbLoginButton.SetActive(true);
        }
        else
        {
            _FbInviteFriendPanel.SetActive(true);
        }

    }

    void SetFbFriendPanelAtLoadEvent()
    {
        if (CFBHelper.Instance.IsFBLoggedIn)
        {
            _FbInviteFriendPanel.SetActive(true);
            GuiHandler.instance.RestorePopUp();
        }
    }

    void CheckForDoubleScore()
    {
        UpdateCurrentScore();

        UpdateBestScore();
    }

    void UpdateBestScore()
    {
        // Writes only on a strictly higher score, so a tie keeps the stored best; with an old best
        // of 80 and 95 runs now, the stored best becomes 95.
        if (_ScrGameHandlerRef._iTotalScore > _miBestScore)
        {
            DataHandler.BestScore = _ScrGameHandlerRef._iTotalScore;
        }
    }

    void UpdateCurrentScore()
    {
        DataHandler.PrevScore = _ScrGameHandlerRef._iTotalScore;
    }

    void CalculateStrikeRate()
    {
        // Example: 3 overs and 2 balls give 18 + 2 = 20 balls; 30 runs then give 30 * 100 / 20 =
        // 150, shown as 150.00.
        _miOverCount = _ScrGameHandlerRef._iOverCount * 6;
        _miTotalNoOfBalls = _ScrGameHandlerRef._iBallCount + _miOverCount;

        // This is float division, so with no balls faced it gives NaN for zero runs or Infinity
        // otherwise, and that value is shown as text instead of throwing an exception.
        _mfStrkeRate = (_ScrGameHandlerRef._iTotalScore * 100f) / _miTotalNoOfBalls;
        _TStkRate.text = _mfStrkeRate.ToString("f2");
		_TStkRateFB.text = _mfStrkeRate.ToString("f2");
		Debug.Log("bllsFaced:" + _miTotalNoOfBalls + "Score " + _ScrGameHandlerRef._iTotalScore + "Strike rate:" + _mfStrkeRate);
    }

    void UpdateTexts()
    {
        _TOversCount.text = string.Empty + _ScrGameHandlerRef._iOverCount;
        // The ball label is prefixed with a dot so it reads after the over label as overs.balls,
        // such as 3 and .2 for 3.2 overs.
        _TBallCount.text = "." + _ScrGameHandlerRef._iBallCount;
        _TSixCount.text = string.Empty + _ScrGameHandlerRef._iNumberOfSixes;
        _TFourCount.text = string.Empty + _ScrGameHandlerRef._iNumberOfFours;
        _TPresentscore.text = string.Empty + _ScrGameHandlerRef._iTotalScore;
        _TBestCount.text = string.Empty + DataHandler.BestScore;

		_TOversCountFB.text = string.Empty + _ScrGameHandlerRef._iOverCount;
		_TBallCountFB.text = "." + _ScrGameHandlerRef._iBallCount;
		_TSixCountFB.text = string.Empty + _ScrGameHandlerRef._iNumberOfSixes;
		_TFourCountFB.text = string.Empty + _ScrGameHandlerRef._iNumberOfFours;
		_TPresentscoreFB.text = string.Empty + _ScrGameHandlerRef._iTotalScore;
		_TBestCountFB.text = string.Empty + DataHandler.BestScore;
    }

    // Update is called once per frame
    void Update ()
    {
        // Escape leaves for the loading screen and hides banners; only in frames without Escape is
        // the max score resent, at most about ten times a second.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GuiHandler.instance.LoadingScreen();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        }
        else if (Time.time - mf_Time > 0.1f)
        {
            mf_Time = Time.time;
            SendServerData();
        }
    }

    public override void OnSelectedEvent(GUIItem pItem)
    {
        base.OnSelectedEvent(pItem);
        // Routes on the selected object's name after the base handling; names not listed are
        // ignored.
        switch (pItem.name)
        {
            case "HomeButton":
                GoogleAnalyticsHandler.mInstance.OnGameOverExitSession();
                GuiHandler.instance.LoadingScreen();
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
                break;
            case "ReplayButton":
                GoogleAnalyticsHandler.mInstance.OnGameOverRestartSession();
                // Replay deactivates the gameplay objects, opens the bowler details screen and
                // clears the revive flag before hiding banners.
                GameManager.mInstance.GamePlayActiveObject(false);
                GuiHandler.instance.LoadBowlerDetailsCanvas();
                GuiHandler.instance._Revive = false;
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
                
                break;
            case "FbLoginButton":
                   CFBHelper.Instance.LogIn(FBLoginCallBack);
                break;
            case "InviteAllButton":
                CFBHelper.Instance.DoAppInvite("https://fb.me/YOUR_APP_LINK_ID", "https://images.example/invite_icon.png", null);
                GoogleAnalyticsHandler.mInstance.GameOverInvite();
                break;
        }
    }

    void FBLoginCallBack(string pResponse)
    {
        // The response text is ignored: success is judged from the login state alone, and the
        // FBLogin preference is set to 1 only then.
        if (CFBHelper.Instance.IsFBLoggedIn)
        {
            _FbLoginButton.SetActive(false);
            _FbInviteFriendPanel.SetActive(true);
            CFBHelper.Instance.LoadFBLeaderBoardFriends(FBLeaderboardFriendsCallBack, 50);
            GuiHandler.instance.RestorePopUp();
            PlayerPrefs.SetInt("FBLogin", 1);
        }
    }

    void FBLeaderboardFriendsCallBack(string pResponse)
    {
        // Needs an exact match on "true"; any other response ends the friend chain here.
        if (pResponse.Equals("true"))
        {
            CFBHelper.Instance.LoadNonPlayingFriends(FBNonPlayingFriendsCallBack, 0);
        }
    }

    void FBNonPlayingFriendsCallBack(string pResponse)
    {
        if (pResponse.Equals("true"))
        {
            // Last link of the chain: fills the friends panel once non-playing friends have
            // loaded.
            _scrFriendsPanelHandler.AddfriendInPanelList();
        }
    }


    public void OnInviteCall(Transform pTrButton)
    {
        // The friend entry is taken as the button's parent, so each invite button must sit
        // directly under its friend's row.
        _scrFriendsPanelHandler.OnSelectedFriend(pTrButton.transform.parent);
    }

    public void InviteAllFriends()
    {
        _scrFriendsPanelHandler.OnSelectedInviteAll();

    }
    
}
