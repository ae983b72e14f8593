/*
 * Shows the revive offer after a game ends: a nine-second countdown with a shrinking bar, the
 * current score set against the best, and a Continue button that plays a rewarded video. Start
 * sets the game state to GameOver, turns off player controls, hides the pause button and starts
 * the LoadGameOverScren coroutine, which moves on to the game-over mission screen when it
 * finishes. A "true" video result closes this canvas and resumes play. Any other button, or
 * Escape, goes straight to the game-over mission screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ReviveCanvas : GUIItemsManager 
{
     public Text _TCountDown;
     public string _TitleId;

     
	  [SerializeField]
	  private float _TotalTime=3.0f;



    public Image _ReviveBarImage;
    public GameObject _PauseScreen;

    public Text _AppealText;

    public Text _BestScore;
    public Text _CurrentScore;

    public Text _MainText;
    public Text _BestText;
    public Text CurrentText;

    float mfDifference;

    /// <summary>
    /// mfTime records when Start ran, and Update measures the bar from it.
    /// </summary>
    float mfTime;
    float _GameOverTime;


	  
	// Use this for initialization
	void Start ()
	{
          _TCountDown.text = "9";
        StartCoroutine("LoadGameOverScren");
       
		BeginEntry();
        GameManager.mInstance._eGameState=GameManager.eGameState.GameOver;

		CPlayFabHelper.Instance.Initialize(_TitleId);
		CPlayFabHelper.Instance.Login(PlayFabCallback, CFBHelper.Instance.PlayerInfo.id);

        // CancelInvoke drops any Invoke calls still pending on this component before the timer
        // starts.
        CancelInvoke();
        mfTime = Time.time;

		// The pause button is found by name and hidden; ShowVideoAds shows it again after a
		// revive.
		_PauseScreen = GameObject.Find("PauseButton");
		_PauseScreen.SetActive(false);

	   _CurrentScore.text = GameHandler.instance._iTotalScore.ToString();
        _BestScore.text = DataHandler.BestScore.ToString();

        // For example, a best of 120 and a current score of 95 gives 25, which is put in front of
        // the existing appeal text. A difference of 0 or less switches the texts to the keep-going
        // wording.
        mfDifference = DataHandler.BestScore - GameHandler.instance._iTotalScore;

        if(mfDifference > 0)
        {
            _AppealText.text= mfDifference + " "+_AppealText.text;
        }
        else
        {
            _MainText.text = "KEEP GOING ?";
            _AppealText.text = "Just beat your previous best. Try for more.";
            _BestText.text = "Previous Best";
            CurrentText.text = "Current Best";
        }

      // Controls stay off until a button or Escape sets _ControlsPlay back to true.
      PlayerHandler.instance._ControlsPlay=false;
	}

    public void PlayFabCallback(bool bSuccess, string result)
    {
        if (bSuccess)
        {
            if (result == "new account")
            {
                PlayerPrefs.SetString("Previousid", "fff" + Social.localUser.userName);
                CPlayFabHelper.Instance._UserData.mJsonData.Clear();
            }
            else
            {
                Debug.Log("OlderAccount");
                Invoke("GetData", 1.5f);
            }
        }
        else
        {
            Debug.Log("Login is true but call back is false");
        }
    }

	public override void OnSelectedEvent( GUIItem pItem )
	{	
		base.OnSelectedEvent(pItem);
        SoundHandler.instance.ButtonSound(1);

		switch(pItem.name)
		{
		case "ContinueButton":
			// Controls are turned back on right away, before the video result arrives.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "2", ShowVideoAds);
                        PlayerHandler.instance._ControlsPlay=true;
			break;
                  default:
                        GuiHandler.instance.LoadGameOverMissionCanvas(MissionHandler.Instance._AnimationInGameOver);
                        GuiHandler.instance.LoadMissionBarPage(0);
                        PlayerHandler.instance._ControlsPlay=true;
                        break;
		}
	}

	void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Debug.Log("ShowVideoAds().....Data Received..."+receivedStatus);

		// Responses for other request types are ignored, and only a status of "true" revives.
		if(reqType != eEXTERNAL_REQ_TYPE.Show_Video_Ads)
		{
			Debug.Log("ShowVideoAds()....Invalid received Data");
			return;
		}

		if(receivedStatus == "true")
		{
			GuiHandler.instance.CloseReviveCanvas();
			EventManager.instance.GameStartTrigger();
			// With a ball count of 0, the bowler details canvas loads and the game restarts from
			// there. Otherwise, if the state is still GameOver, the bowler animation plays and
			// both state machines go back to play.
			if(GameManager.mInstance._BallCount == 0)
			{
				GuiHandler.instance.LoadBowlerDetailsCanvas();
				GameManager.mInstance._BallCount = 0;
		       Debug.Log("Load Another");
				EventManager.instance.GameRestartTrigger();
			}
			else if(GameManager.mInstance._eGameState == GameManager.eGameState.GameOver)
			{
				GameHandler.instance.GetBowlerRef.GetComponent<BowlerHandler>().PlayBowlingAnimation();
				GameManager.mInstance._eGameState = GameManager.eGameState.Play;
				GameHandler.instance._eGameState=eGameState.GameUI;
				EventManager.instance.GameRestartTrigger();
			}
			// Inputs on the object named RightHandBatsMan are turned off after either path.
			GameObject.Find("RightHandBatsMan").GetComponent<PlayerAnimController>().DisableInputs();
			_PauseScreen.SetActive(true);

			}
	}


	  /// <summary>
	  /// Waits 0.5 s, then counts from 9 down to 1 one second apart, about 9.5 s in all, and then
	  /// opens the game-over mission screen and mission bar page 0.
	  /// </summary>
	  IEnumerator LoadGameOverScren()
	  {
		 yield return new WaitForSeconds(0.5f);
           _TCountDown.text = "9";
            yield return new WaitForSeconds(1.0f);
          _TCountDown.text = "8";
        yield return new WaitForSeconds(1.0f);
     _TCountDown.text = "7";
        yield return new WaitForSeconds(1.0f);
     _TCountDown.text = "6";
        yield return new WaitForSeconds(1.0f);
     _TCountDown.text = "5";
        yield return new WaitForSeconds(1.0f);
     _TCountDown.text = "4";
        yield return new WaitForSeconds(1.0f);
     _TCountDown.text = "3";
        yield return new WaitForSeconds(1.0f);
     _TCountDown.text = "2";
        yield return new WaitForSeconds(1.0f);
           _TCountDown.text = "1";    
        yield return new WaitForSeconds(1.0f);
        GuiHandler.instance.LoadGameOverMissionCanvas(MissionHandler.Instance._AnimationInGameOver);
        GuiHandler.instance.LoadMissionBarPage(0);
	  }

    void Update()
    {
        
        // The fill runs from 1 at Start to 0 after 9 s, e.g. 4.5 s in gives 0.5. Later values fall
        // below 0, and Image.fillAmount clamps them to 0.
        _GameOverTime = 1 - (Time.time - mfTime) / 9f;
           _ReviveBarImage.fillAmount = _GameOverTime;

		// Escape skips the offer the same way as any button other than Continue.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GuiHandler.instance.LoadGameOverMissionCanvas(MissionHandler.Instance._AnimationInGameOver);
                        GuiHandler.instance.LoadMissionBarPage(0);
                        PlayerHandler.instance._ControlsPlay=true;
		}
    }
}
