/*
 * Runs the in-play HUD. Start resets the shared GameHandler match counters and the UI texts, sets
 * the control-setting event, switches to bowling one second later, and begins a remote login whose
 * callback either clears user data or schedules a restore. During play, other code calls
 * UpdateBallText, UpdateBallScoreTxt, UpdateOutScore and UpdateScoreText to advance the over
 * display, fill the per-ball slots in _tBalls and briefly show scores, and Invoke-scheduled resets
 * clear these again. miCount picks the next per-ball slot and wraps at six, in step with
 * GameManager's _BallCount. Update tints the hit indicator while a delivered ball is unhit, and
 * opens the pause screen on Escape when no overlay canvas is found.
 */
using UnityEngine;
using UnityEngine.UI;


public class GamePlayCanvas : GUIItemsManager
{

    ////------Previous Game Screen Text----------////
    public Text _TBallCount;            
    public Text _TOverCount;           
    public Text _TScoreTxt;             
    public Text _TMainScoreTxt;       
    public Text _TShotType;           
    public Text _TRandomCount;       
    public Text _THighScoreText;         
    public Text _TPrevScore;              
    //-------Variable Declaration-----//
    GameHandler m_ScrGameHandlerRef;
    public BowlerHandler _sBowlerHandler;            
    public BatsManHitArea _sBatManHitArea;               
    [SerializeField]
    int miCount = 0;                       
    [SerializeField]
    Image _IHittingIndicator;             
    /// <summary>
    /// Scratch colour whose four channels are overwritten before every assignment to the indicator.
    /// </summary>
    Color mc_IndicatorColor;                         
    Transform m_PopUp;   
    public Slider _sSpeedSlider;
    public Slider _sPrecisionSlider;
    /// <summary>
    /// Per-ball result slots for the current over, filled in order by UpdateBallScoreTxt and
    /// UpdateOutScore.
    /// </summary>
    public Text[] _tBalls;

    public GameObject _gMissionBar;
    public Text _tMissionText;
    public MissionHandler _sMisionHandler;
    public MissionMovement _sMissionMovement;
    public GameObject _GoScoreMultiplier;

    public string _TitleId;

    public GameObject _OfferInfoEnable, _OfferInfoDisable, _OfferInfoRunning;
    public Text _OverRemainning;
    public RectTransform _PauseBtn;
   
    private Camera _TopCamera;

    void Start()
    {
        BeginEntry();
        // Lookup is by object name, so a camera object named exactly "Top Camera" must be in the
        // scene, or GetComponent on the null result throws.
        _TopCamera = GameObject.Find("Top Camera").GetComponent<Camera>();
        m_ScrGameHandlerRef = GameHandler.instance;
        _sBowlerHandler = m_ScrGameHandlerRef.GetBowlerRef.GetComponent<BowlerHandler>();
        _sBatManHitArea = m_ScrGameHandlerRef.GetPlayerRef.GetComponent<BatsManHitArea>();
        _sMisionHandler = MissionHandler.Instance;
        MissionHandler.Instance._sGamePlayCanvas = this;

        // The control-setting event is set first; the Invoke below replaces it with the bowling
        // event one second later.
        SetToTargetSetting();

        // Resets counters on the GameHandler singleton, so every other reader of them sees a fresh
        // match from here on.
        m_ScrGameHandlerRef._iBallCount = 0;
        m_ScrGameHandlerRef._iOverCount = 0;
        m_ScrGameHandlerRef._iTotalScore = 0;
        m_ScrGameHandlerRef._iNumberOfSixes = 0;
        m_ScrGameHandlerRef._iNumberOfFours = 0;

        _TScoreTxt.text = " ";
        _TOverCount.text = "" + m_ScrGameHandlerRef._iOverCount + ". " + m_ScrGameHandlerRef._iBallCount;
        _TMainScoreTxt.text = "0";
        _TShotType.text = "";
        _sPrecisionSlider.value = 0;
        // Invoke goes by method name as a string, so renaming SetToBowlingSetting makes this call
        // do nothing.
        Invoke("SetToBowlingSetting", 1f);

        miCount = 0;
        for (int i = 0; i < _tBalls.Length; i++)
        {
            _tBalls[i].text = " ";
        }


        //--------Assigned the Text UI value as current data ----------//
        GameHandler.instance.UpdateTotalGameData(eGameTotalData.MatchCount);

        _THighScoreText.text = DataHandler.BestScore.ToString();
        _TPrevScore.text = DataHandler.PrevScore.ToString();

        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;

        // Initialize runs before Login; the login outcome arrives later in PlayFabCallback.
        CPlayFabHelper.Instance.Initialize(_TitleId);
     
        CPlayFabHelper.Instance.Login(PlayFabCallback, CFBHelper.Instance.PlayerInfo.id);

        AcheiementHandler.Instance.MissionCheck();
        SoundHandler.instance.UpdateSound(SoundHandler.eBgSoundStates.GamePlay);
        CustomVideoAdsRules();
    }

    /// <summary>
    /// Receives the login outcome. The result "new account" stores a player-pref id and clears the
    /// helper's JSON user data. Any other success schedules RestoreData by name after two seconds,
    /// and failure is only logged.
    /// </summary>
    public void PlayFabCallback(bool bSuccess, string result)
    {
        if (bSuccess)
        {
            if (result == "new account")
            {
              PlayerPrefs.SetString("Previousid", "fff"+ Social.localUser.userName);
                CPlayFabHelper.Instance._UserData.mJsonData.Clear();
            }
            else
            {
                Debug.Log("OlderAccount");
                Invoke("RestoreData", 2f);
            }
        }
        else
        {
            Debug.Log("Login is true but call back is false");
        }
    }


    public override void OnSelectedEvent(GUIItem pItem)
    {
        // Base handling runs first, then dispatch goes by the GameObject name of the selected
        // item, so button names must match these strings exactly.
        base.OnSelectedEvent(pItem);

        switch (pItem.name)
        {
            case "SetTargetButton":
                SetToTargetSetting();
                break;

            case "BowlButton":
                SetToBowlingSetting();
                break;

            case "PauseButton":
                // Pauses only while controls are active; clearing _ControlsPlay below keeps a
                // second press from loading the pause screen again.
                if (PlayerHandler.instance._ControlsPlay)
                {
                    GuiHandler.instance.LoadPauseScreen();
                    GuiHandler.instance.LoadMissionBarPage(1);
                    PlayerHandler.instance._ControlsPlay = false;
                    SoundHandler.instance.ButtonSound(1f);

                    if (CFBHelper.Instance.IsFBLoggedIn)
                    {
                        // BestScore becomes the larger of the stored best and the current total,
                        // which is then published rounded up. Example: best 40 and total 52
                        // publishes 52; best 60 and total 52 publishes 60.
                        if (DataHandler.BestScore < GameHandler.instance._iTotalScore)
                        {
                            DataHandler.BestScore = GameHandler.instance._iTotalScore;
                            CFBHelper.Instance.PublishScore(Mathf.CeilToInt(DataHandler.BestScore));
                        }
                        else
                        {
                            CFBHelper.Instance.PublishScore(Mathf.CeilToInt(DataHandler.BestScore));
                        }
                    }
                    PlayerPrefAndPlayFebHandler.instance.SetMaxScore();
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);
                }
                break;


        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            SetToBowlingSetting();
        }
        // Recolours every frame only while a generated ball exists and is not in the HittedByBat
        // state, so the last colour stays after a hit.
        if (_sBowlerHandler._GoGeneratedBall != null && _sBowlerHandler._GoGeneratedBall.GetComponent<BallHandler>()._BallState != eBallState.HittedByBat)
        {
            UpdateIndicatorColor();
        }

        // While the time scale is anything other than exactly 1, Escape does nothing here.
        if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 1)
        {
            GameObject _Live = GameObject.Find("ReviveCanvas");
            GameObject _Multipier = GameObject.Find("MultiplierCanvasGamePlay");
            GameObject _Details = GameObject.Find("BowlerDetailsCanvas");

            // Pauses only when none of the three named overlay canvases is found active in the
            // scene.
            if (_Live == null && _Multipier == null && _Details == null)
            {
                GuiHandler.instance.LoadPauseScreen();
                GuiHandler.instance.LoadMissionBarPage(1);
                PlayerHandler.instance._ControlsPlay = false;
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);
            }
            
          
        }
    }

    private void UpdateIndicatorColor()
    {
        // Green when precision is strictly between 0 and 1; red otherwise, including exactly 0 or
        // 1.
        if (_sBatManHitArea.ResultantPrecision > 0 && _sBatManHitArea.ResultantPrecision < 1)
        {
            mc_IndicatorColor.r = 0;
            mc_IndicatorColor.g = 255f;
            mc_IndicatorColor.b = 0f;
            mc_IndicatorColor.a = 255f;

            _IHittingIndicator.color = mc_IndicatorColor;
        }
        else
        {
            mc_IndicatorColor.r = 255;
            mc_IndicatorColor.g = 0f;
            mc_IndicatorColor.b = 0f;
            mc_IndicatorColor.a = 255f;

            _IHittingIndicator.color = mc_IndicatorColor;
        }
    }

    private void RedInidicator()
    {
        mc_IndicatorColor.r = 255;
        mc_IndicatorColor.g = 0f;
        mc_IndicatorColor.b = 0f;
        mc_IndicatorColor.a = 255f;

        _IHittingIndicator.color = mc_IndicatorColor;
    }

    public void OnSpeedSlider()
    {
        // Stores the slider value negated on the bowler, e.g. slider 3.5 gives a ball speed of
        // -3.5.
        m_ScrGameHandlerRef.GetBowlerRef._FBallSpeed = _sSpeedSlider.value * -1;

    }

    private void SetToTargetSetting()
    {
        GameEventHandler.Instance.GameEvent = eGameEvents.ControlSetting;
    }
    private void SetToBowlingSetting()
    {
        GameEventHandler.Instance.GameEvent = eGameEvents.Bowling;
    }

    /// <summary>
    /// Refreshes the random count and total score, shows the stats popup, then clears the shot text
    /// and precision slider after 1.5 seconds through ResetScoreText.
    /// </summary>
    public void UpdateScoreText()
    {
        _TRandomCount.text = "" + _sBowlerHandler._SBowlerEditor._iRandomCount;
        _TMainScoreTxt.text = "" + m_ScrGameHandlerRef._iTotalScore;
        ParticlesEffectHandler.Instance.StatsPopUp(true);
        Invoke("ResetScoreText", 1.5f);
    }

    public void UpdateOutScore()
    {
        _TScoreTxt.text = "OUT";
        miCount++;
        // An out marks its slot "W". After the sixth filled slot, miCount returns to 0 and the
        // whole row is cleared one second later.
        _tBalls[miCount - 1].text = "W";

        if (miCount == 6)
        {

            miCount = 0;
            Invoke("ResetOverScoreTxt", 1f);
        }

        // GameManager's _BallCount is kept in the range 0–5 here, and the same way in
        // UpdateBallScoreTxt.
        GameManager.mInstance._BallCount++;

        if (GameManager.mInstance._BallCount == 6)
        {
            GameManager.mInstance._BallCount = 0;
        }

        Invoke("ResetScoreText", 1.5f);
    }

    public void UpdateShotType(string pType, float pValue)
    {
        _TShotType.text = "" + pType;
        // Unlike UpdateShotTypeStart, this also moves the precision slider to pValue.
        _sPrecisionSlider.value = pValue;
    }

    public void UpdateShotTypeStart(string pType, float pValue)
    {
        _TShotType.text = "" + pType;
    }

    private void ResetScoreText()
    {
        _TScoreTxt.text = "";
        _TShotType.text = "";
        _sPrecisionSlider.value = 0;
    }


    private void CustomVideoAdsRules()
    {
        // Only the Custom build moves the top camera viewport to start at y 0.82 and shifts the
        // pause button. The three Custom variants hide the offer-enable object, and the other
        // build types change nothing.
        switch (ExternalInterfaceHandler.Instance.BuildType)
        {
            case eEXTERNAL_Build_Type.Free:
                break;
            case eEXTERNAL_Build_Type.Premium:
                break;
            case eEXTERNAL_Build_Type.Custom:
                _OfferInfoEnable.SetActive(false);
                Rect _Rect = _TopCamera.rect;
                _Rect.y = 0.82f;
                _TopCamera.rect = _Rect;
                _PauseBtn.anchoredPosition = new Vector2(45f, -80f);
                break;
            case eEXTERNAL_Build_Type.CustomWithQuit:
                _OfferInfoEnable.SetActive(false);
                break;
            case eEXTERNAL_Build_Type.CustomWithIAP:
                _OfferInfoEnable.SetActive(false);
                break;
            case eEXTERNAL_Build_Type.FreeWithOutIAP:
                break;
            case eEXTERNAL_Build_Type.FreeWithAlphonso:
                break;
        }
    }

    public void UpdateMultipler()
    {
        if (GameHandler.instance._bDoubleScore)
        {
            _GoScoreMultiplier.SetActive(true);
        }
        else
        {
            _GoScoreMultiplier.SetActive(false);
        }

        // Picks one offer panel by _MutiplerBallCount: 24 or more shows enable, 0 to 5 shows
        // running, and any other value shows disable with a countdown in overs.
        if (GameHandler.instance._MutiplerBallCount >= 24)
        {
            _OfferInfoRunning.SetActive(false);
            _OfferInfoDisable.SetActive(false);
            _OfferInfoEnable.SetActive(true);
        }
        else if (GameHandler.instance._MutiplerBallCount >=0 && GameHandler.instance._MutiplerBallCount < 6)
        {
            _OfferInfoEnable.SetActive(false);
            _OfferInfoDisable.SetActive(false);
            _OfferInfoRunning.SetActive(true);
        }
        else
        {
            _OfferInfoDisable.SetActive(true);
            _OfferInfoEnable.SetActive(false);
            _OfferInfoRunning.SetActive(false);
            string _Text;
            // Integer division truncates. A count of 10 gives (24 - 10) / 6 = 2, shown as "OFFER:
            // IN 2 OVERS"; a count of 18 gives 1, shown with the singular "OVER".
            int _DefVal = (24 - GameHandler.instance._MutiplerBallCount) / 6;
            _Text = _DefVal.ToString();
            if (_Text =="1")
            {
                _OverRemainning.text = "OFFER: IN " + ((24 - GameHandler.instance._MutiplerBallCount) / 6).ToString() + " OVER";
            }
            else {
                _OverRemainning.text = "OFFER: IN " + ((24 - GameHandler.instance._MutiplerBallCount) / 6).ToString() + " OVERS";
            }

        }
    }

    public void UpdateBallText()
    {
        // Advances both ball counters. On the sixth ball, the ball count wraps to 0 and the over
        // count rises, so the display goes from 2.5 to 3.0.
        m_ScrGameHandlerRef._iBallCount++;
        m_ScrGameHandlerRef._MutiplerBallCount++;
        if (m_ScrGameHandlerRef._iBallCount == 6)
        {
            m_ScrGameHandlerRef._iBallCount = 0;
            m_ScrGameHandlerRef._iOverCount++;
        }
        _TOverCount.text = "" + m_ScrGameHandlerRef._iOverCount + "." + m_ScrGameHandlerRef._iBallCount;
    }

    public void UpdateBallScoreTxt()
    {
        // Does nothing once the game state is GameOver, so no slot, run total or counter changes
        // after that.
        if (GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
        {
            miCount++;
            _tBalls[miCount - 1].text = ""+m_ScrGameHandlerRef._iBallScore;
            // Adds the ball's runs to per-over aggregates on GameHandler; fours and sixes are
            // counted only for scores of exactly 4 or 6.
            GameHandler.instance._OverTotalRuns += m_ScrGameHandlerRef._iBallScore;
            switch (m_ScrGameHandlerRef._iBallScore)
            {
                case 4:
                    GameHandler.instance._OverFour = GameHandler.instance._OverFour + 1;
                    break;
                case 6:
                    GameHandler.instance._OverSix = GameHandler.instance._OverSix + 1;
                    break;
                default:
                    break;
            }

            if (miCount == 6)
            {
                miCount = 0;
                Invoke("ResetOverScoreTxt", 1f);
            }

            GameManager.mInstance._BallCount++;

            if (GameManager.mInstance._BallCount == 6)
            {
                GameManager.mInstance._BallCount = 0;
            }
        }
       
      
    }

    /// <summary>
    /// Called by name through Invoke one second after six slots fill. It blanks every slot and
    /// resets miCount so the next ball writes the first slot.
    /// </summary>
    public void ResetOverScoreTxt()
    {
        for (int i = 0; i < _tBalls.Length; i++)
        {
            _tBalls[i].text = " ";
        }
        miCount = 0;
    }

}
