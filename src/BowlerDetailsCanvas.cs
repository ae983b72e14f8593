/*
 * Shows the selected bowler's name, hand, bowling type and a speed gauge before a delivery, then
 * starts play when the background is tapped or Escape is pressed. Start reads the bowler from
 * BowlerEditor, fills the labels and images, switches the game and GUI states to the
 * bowler-details phase and sends ad requests. UpdateText must run before UpdateBowlerDetails,
 * because it picks _iSpeedValue and the gauge reads that value. Starting play sets GameManager to
 * Play, fires the start and restart events, defers LoadGamePlayScreen through Invoke and turns
 * player controls on. _BowlingStart lets that start sequence run only once per instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowlerDetailsCanvas : GUIItemsManager
{
    [SerializeField]
    private GameObject _GoRHBImg;
    [SerializeField]
    private GameObject _GoLHBImg;

    [SerializeField]
    private GameObject _GoLeftSpinImg;
    [SerializeField]
    private GameObject _GoRightSpinImg;
    [SerializeField]
    private GameObject _GoPaceBallImg;

    [SerializeField]
    private GameObject _GOSpeedNeedle;

    public BowlerEditor _ScrBowlerEditor;

    /// <summary>
    /// Needle rotations indexed by speed value, so the array needs an entry for each value
    /// UpdateText can produce.
    /// </summary>
    [SerializeField]
    private Vector3[] _V3BallspeedIndicator;

    private int _iSpeedValue;

    [SerializeField]
    private Text _mTHandType;
    [SerializeField]
    private Text _mTBowlingType;
    [SerializeField]
    private Text _mTSpeedType;
    [SerializeField]
    private Text _mTBowlerName;

    /// <summary>
    /// Set once play starts, so further taps or Escape presses on this screen do nothing.
    /// </summary>
    private bool _BowlingStart = false;

    void Start()
    {
        BeginEntry();

        BowlerEditor.Instance.UpdateNewBowlerDetails();
        TestingEditorHandler.Instance.UpdateBowlerType();

        // The editor is looked up on the bowler object from GameHandler, while the methods below
        // read BowlerEditor.mInstance.
        _ScrBowlerEditor = GameHandler.instance.GetBowlerRef.GetComponent<BowlerEditor>();

        // This order matters: UpdateText sets _iSpeedValue, and UpdateBowlerDetails then draws the
        // gauge from it.
        UpdateText();
        UpdateBowlerDetails();

        GameManager.mInstance._eGameState = GameManager.eGameState.ChangeBowlerState;

        TestingEditorHandler.Instance.CheckDifficultyType();

        Debug.Log ("BowlerDetailsCalled");

        // Show a full screen ad when the bowler changes
        if (GameManager.mInstance.isBowlerChange) {
            ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2", null);
            // Clearing the flag means the full-screen ad is requested only once for each bowler
            // change.
            GameManager.mInstance.isBowlerChange = false;
        }
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);

        GuiHandler.instance.UpdateFeilderPosition();

        GuiHandler.instance._GameState = GuiHandler.GameState.BowlerDetails;
        // Controls stay off while this screen is up and are turned back on when play starts.
        PlayerHandler.instance._ControlsPlay = false;
    }

    public override void OnSelectedEvent(GUIItem pItem)
    {
        base.OnSelectedEvent(pItem);
        SoundHandler.instance.ButtonSound(1f);
        switch (pItem.name)
        {
            case "BackGround":
                // Acts only outside Play, so the tap cannot restart a delivery that is already
                // running.
                if (GameManager.mInstance._eGameState != GameManager.eGameState.Play)
                {
                    if (_BowlingStart){
                        return;
                    }
                    BowlerEditor.mInstance.ChangeBowlerAnimation();
                    GameManager.mInstance._eGameState = GameManager.eGameState.Play;
                    EventManager.instance.GameStartTrigger();
					EventManager.instance.GameRestartTrigger();
                    _BowlingStart = true;
                    // A zero-delay Invoke defers the screen load and bowling animation until after
                    // this handler returns.
                    Invoke("LoadGamePlayScreen", 0f);
                    ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);
                    GameManager.mInstance.GamePlayActiveObject(true);
                    GuiHandler.instance._GameState = GuiHandler.GameState.GamePlay;
                    PlayerHandler.instance._ControlsPlay = true;
					// The ball and over counters are adjusted only if a GamePlayCanvas exists. A
					// count of 1 resets to 0; a count of 5 resets to 0 and adds one over. The over
					// text is reset in both cases.
					if(GameObject.Find("GamePlayCanvas") != null){
						if(GameHandler.instance._iBallCount == 1){
							GameHandler.instance._iBallCount = 0;
						}else if(GameHandler.instance._iBallCount == 5){
							GameHandler.instance._iBallCount = 0;
							GameHandler.instance._iOverCount ++;
						}
                        GameObject.Find("GamePlayCanvas").GetComponent<GamePlayCanvas>().ResetOverScoreTxt();
					}
                }
                break;
        }
    }

    void LoadGamePlayScreen()
    {
        GuiHandler.instance.LoadGamePlayScreen();
        GameHandler.instance.GetBowlerRef.GetComponent<BowlerHandler>().PlayBowlingAnimation();

    }
    void UpdateBowlerDetails()
    {
        UpdateBowlerHand();
        UpdateBowlerType();
        UpdateBowlerSpeed(_iSpeedValue);
    }

    void UpdateBowlerHand()
    {
        if (BowlerEditor.mInstance._SelectedBowler._eHandedPlayer == eHandedPlayer.Left)
        {
            _GoLHBImg.SetActive(true);
            _GoRHBImg.SetActive(false);

        }else{
            _GoLHBImg.SetActive(false);
            _GoRHBImg.SetActive(true);
        }
    }

    void Update()
    {

        // Escape returns to the menu when no GamePlayCanvas exists. Otherwise it runs the same
        // start sequence as the BackGround tap, but leaves the ball and over counts and the over
        // text alone.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject tGamePlayCanvas = GameObject.Find("GamePlayCanvas");
            if (tGamePlayCanvas == null)
            {
                GuiHandler.instance.LoadMenuScreen();
            }
            else if (GameManager.mInstance._eGameState != GameManager.eGameState.Play)
            {
                if (_BowlingStart)
                {
                    return;
                }

                BowlerEditor.mInstance.ChangeBowlerAnimation();

                GameManager.mInstance._eGameState = GameManager.eGameState.Play;
                EventManager.instance.GameStartTrigger();
				EventManager.instance.GameRestartTrigger();
                _BowlingStart = true;

                Invoke("LoadGamePlayScreen", 0f);

                ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;

                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);

                GameManager.mInstance.GamePlayActiveObject(true);
                GuiHandler.instance._GameState = GuiHandler.GameState.GamePlay;
                PlayerHandler.instance._ControlsPlay = true;

            }
        }
    }

    void UpdateBowlerType()
    {
    }

    /// <summary>
    /// Values 0 and 1 read SLOW and anything higher reads SPEED. The value also indexes
    /// _V3BallspeedIndicator, so 2 needs at least three entries.
    /// </summary>
    void UpdateBowlerSpeed(int pSpeedValue)
    {
        if (pSpeedValue == 0 || pSpeedValue == 1){
            _mTSpeedType.text = "SLOW";
        }else{
            _mTSpeedType.text = "SPEED";
        }
        // Sets absolute Euler angles, so the needle's earlier rotation has no effect.
        _GOSpeedNeedle.transform.eulerAngles = _V3BallspeedIndicator[pSpeedValue];
    }



    void UpdateText()
    {

        _mTBowlerName.text = BowlerEditor.mInstance._SelectedBowler._BowlerName.ToUpper();
        _mTHandType.text = BowlerEditor.mInstance._SelectedBowler._eHandedPlayer.ToString().ToUpper();
        // Enum names are shown in upper case, for example OffSpinner becomes OFFSPINNER.
        _mTBowlingType.text = BowlerEditor.mInstance._SelectedBowler._eBowlerType.ToString().ToUpper();

        // Only one of the three images stays active. A type that matches none of the cases leaves
        // the images and _iSpeedValue as they were.
        switch (BowlerEditor.mInstance._SelectedBowler._eBowlerType)
        {
            case eBowlerType.Fast:
                _GoPaceBallImg.SetActive(true);
                _GoLeftSpinImg.SetActive(false);
                _GoRightSpinImg.SetActive(false);
                // The integer Random.Range excludes its upper bound, so Fast always gets 2 (SPEED)
                // and both spinner cases get 0 (SLOW).
                _iSpeedValue = Random.Range(2, 3);
                break;
            case eBowlerType.OffSpinner:
                _GoLeftSpinImg.SetActive(true);
                _GoRightSpinImg.SetActive(false);
                _GoPaceBallImg.SetActive(false);
                _iSpeedValue = Random.Range(0, 1);
                break;
            case eBowlerType.LegSpinner:
                _GoRightSpinImg.SetActive(true);
                _GoLeftSpinImg.SetActive(false);
                _GoPaceBallImg.SetActive(false);
                _iSpeedValue = Random.Range(0, 1);
                break;
        }
    }
}
