/*
 * Switches the game's screens by loading and removing named canvases through a main ScreenManager,
 * and sets GameHandler's game state as it goes. Gameplay methods cache the GamePlayCanvas
 * component when the gameplay canvas loads; the score, ball and shot update methods then forward
 * to that cached component. A second ScreenManager shows the restore pop-up over the main one
 * while the main one is disabled. The class also cycles through fielder prefabs, keeps the last
 * game event it received, and picks between a revive offer and the game-over screen from the build
 * type and score.
 */
using UnityEngine;
using Facebook;
using Facebook.Unity;
 
    /// <summary>
    /// Scene-wide screen router; other code reaches it through the static instance field.
    /// </summary>
    public class GuiHandler : MonoBehaviour, GameEventHandler.GameEventHandlerInterface
    {
        public static GuiHandler instance;
        /// <summary>
        /// Every full-screen canvas is loaded and removed by name on this manager.
        /// </summary>
        public ScreenManager _ScrMainScreenManager;
	    /// <summary>
	    /// In this class it only holds the restore pop-up, shown while the main manager is
	    /// disabled.
	    /// </summary>
	    public ScreenManager _SecondryScreenManager;
	    /// <summary>
	    /// Prefabs picked by index in LoadMissionBarPage; an index outside the array throws.
	    /// </summary>
	    public GameObject[] _ScrSecondryScreenManager;
	    
	    [SerializeField]
	    public eGameEvents meGameEvent;
	    /// <summary>
	    /// Set by LoadGamePlayScreen (gameplay scene only) and LoadResumeScreen; the Update*
	    /// forwarders call through it and stay null until one of those has run.
	    /// </summary>
	    private GamePlayCanvas _mScrGamePlayCanvasRef = null;
	    
	    /// <summary>
	    /// Lowest total score at which CustomVideoAds may offer a revive.
	    /// </summary>
	    public int _MinScoreForPopUp = 20;
	    /// <summary>
	    /// Share of the best score, as a whole percent, that the current score must reach for a
	    /// revive offer.
	    /// </summary>
	    public int _MinPercentagePopUp = 60;
	    public Transform _PopUp = null;
	    /// <summary>
	    /// Set true by every CustomVideoAds call and never cleared here, so the revive offer can
	    /// appear only once per lifetime of this component.
	    /// </summary>
	    public bool _Revive = false;
        public bool _RestoreScreen = false;
	    /// <summary>
	    /// Fielder prefabs cycled in order by UpdateFeilderPosition.
	    /// </summary>
	    public GameObject[] _Feilder = null;
	    /// <summary>
	    /// Index of the next prefab to spawn; wraps to 0 after the last one.
	    /// </summary>
	    private int mfFeilderStatsCount = 0;
	    /// <summary>
	    /// The only live fielder instance; destroyed before the next one spawns.
	    /// </summary>
	    private GameObject mgFeilder = null;

        public bool isPlayButtonClick;

        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        public GuiHandler.GameState _GameState;
        /// <summary>
        /// Holds the instance created by LoadMissionBarPage so UnloadMissionBarPage can destroy it;
        /// a second load replaces the reference.
        /// </summary>
        public GameObject BatBar;
        /// <summary>
        /// The static instance is set here, when the scene object wakes, so copies the engine
        /// builds while loading do not take its place.
        /// </summary>
        private void Awake ()
        {
		    instance = this;
            // Registers under this GameObject's name so the handler delivers events to
            // OnEventReceived.
            GameEventHandler.Instance.RegisterForEvents(gameObject.name, this);
            // GetInt returns 0 for a missing key, so a first launch runs the initial settings.
            if (PlayerPrefs.GetInt("VirginStart") == 0)
            {

                DataHandler.InitailSettings();
            }
            // An empty name gets the placeholder text that the next check compares against.
            if (DataHandler.CurrentPlayerName == string.Empty)
            {
                DataHandler.CurrentPlayerName = "ENTER YOUR NAME HERE";
            }
            // If the player is not logged in and still has the placeholder, the device name
            // becomes the player name; both branches open the main menu.
            if (PlayerPrefs.GetInt("Login") == 0 && DataHandler.CurrentPlayerName == "ENTER YOUR NAME HERE")
            {
                _ScrMainScreenManager.LoadGUIItemManager("MainMenuCanvas");
                DataHandler.CurrentPlayerName = SystemInfo.deviceName;
            }
            else
            {
                _ScrMainScreenManager.LoadGUIItemManager("MainMenuCanvas");
            }
        }


        private void Start ()
        {
        }

	    /// <summary>
	    /// Destroys the previous fielder and spawns the next prefab. With three prefabs the spawn
	    /// order is 0, 1, 2, 0, and so on. An empty array throws on indexing.
	    /// </summary>
	    public void UpdateFeilderPosition()
	    {
		    if (mgFeilder != null) 
		    {
			    Destroy (mgFeilder);
		    }
		    mgFeilder = Instantiate(_Feilder[mfFeilderStatsCount]);
		    mfFeilderStatsCount++;
		    if (mfFeilderStatsCount >= _Feilder.Length) 
		    {
			    mfFeilderStatsCount = 0;
		    }

	    }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through the interface.
        /// </summary>
        void GameEventHandler.GameEventHandlerInterface.OnEventReceived(eGameEvents pEvent)
        {
            meGameEvent = pEvent;
        }

        /// <summary>
        /// The else-if removes at most one of the bowler-details and game-over canvases before
        /// loading gameplay. The canvas component is cached only in the gameplay scene, so in other
        /// scenes the forwarders keep their earlier reference.
        /// </summary>
        public void LoadGamePlayScreen()
        {
            if (_ScrMainScreenManager.GetGUIItemManagerWithName("BowlerDetailsCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("BowlerDetailsCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("GameOverCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("GameOverCanvas");
            }

		    _ScrMainScreenManager.LoadGUIItemManager ("GamePlayCanvas");
		    GameHandler.instance._eGameState = eGameState.GameUI;
		    if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.GamePlay) 
		    {
			    _mScrGamePlayCanvasRef = _ScrMainScreenManager.GetGUIItemManagerWithName ("GamePlayCanvas").GetComponent<GamePlayCanvas> ();
		    }
        }


        public void TutorialsGamePlayScreen()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("MainMenuCanvas");
            _ScrMainScreenManager.LoadGUIItemManager("TutorialsCanvas");
        }

        /// <summary>
        /// The build type decides which of the two settings canvases opens; LoadMenuScreen removes
        /// either one.
        /// </summary>
        public void LoadSettingsScreen()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("MainMenuCanvas");
		    if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso)
		    {
				_ScrMainScreenManager.LoadGUIItemManager("SettingScreenCanvasWithAlphonso");
		    }
		    else
		    {
				_ScrMainScreenManager.LoadGUIItemManager("SettingScreenCanvas");
		    }
        }

	    public void DisableScreen()
	    {
	    }

        /// <summary>
        /// Loads the pause canvas on top without removing gameplay; the game state moves to Pause.
        /// </summary>
        public void LoadPauseScreen()
        {
		    _ScrMainScreenManager.LoadGUIItemManager ("PauseScreenCanvas");
		    GameHandler.instance._eGameState = eGameState.Pause;

        }


        /// <summary>
        /// Gameplay is loaded before the pause canvas is removed, and the component is looked up
        /// again so the forwarders point at the current canvas.
        /// </summary>
        public void LoadResumeScreen()
        {
            _ScrMainScreenManager.LoadGUIItemManager("GamePlayCanvas");
            _ScrMainScreenManager.RemoveGUIItemManager("PauseScreenCanvas");
		    GameHandler.instance._eGameState = eGameState.GameUI;
            _mScrGamePlayCanvasRef = _ScrMainScreenManager.GetGUIItemManagerWithName("GamePlayCanvas").GetComponent<GamePlayCanvas>();
        }

	    /// <summary>
	    /// GameObject.Find only sees active objects, so the menu is rebuilt only while it is shown.
	    /// </summary>
	    public void RefreshMainPage()
	    {
		    if (GameObject.Find ("MainMenuCanvas") != null) 
		    {
			    _ScrMainScreenManager.RemoveGUIItemManager ("MainMenuCanvas");
			    _ScrMainScreenManager.LoadGUIItemManager ("MainMenuCanvas");
		    }
	    }

        /// <summary>
        /// Loads the menu, then removes the first canvas found in the order listed here; only one
        /// is removed per call, and any others stay loaded.
        /// </summary>
        public void LoadMenuScreen()
        {
            _ScrMainScreenManager.LoadGUIItemManager("MainMenuCanvas");
            if (_ScrMainScreenManager.GetGUIItemManagerWithName("PauseScreenCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("PauseScreenCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("GameOverCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("GameOverCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("SettingScreenCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("SettingScreenCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("SettingScreenCanvasWithAlphonso"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("SettingScreenCanvasWithAlphonso");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("PlayerStatusCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("PlayerStatusCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("ProfileDetailCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("ProfileDetailCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("MainMenuMissionCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("MainMenuMissionCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("MultiplierCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("MultiplierCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("BowlerDetailsCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("BowlerDetailsCanvas");
            }

            GameHandler.instance._eGameState = eGameState.Ended;
        }


        /// <summary>
        /// The NeedRestore flag makes the pop-up appear once per stored preferences. The main
        /// manager is disabled until RemoveRestorePopUp. LoginForStore is set on every call, even
        /// when the pop-up is skipped.
        /// </summary>
        public void RestorePopUp()
        {
            if (PlayerPrefs.GetInt("NeedRestore") == 0)
            {
                Debug.Log("Restore");
                _SecondryScreenManager.LoadGUIItemManager("RestoreCanvas");
                _ScrMainScreenManager.SetEnable(false);
                PlayerPrefs.SetInt("NeedRestore", 1);
            }
            PlayerPrefs.SetInt("LoginForStore", 1);
        }

        /// <summary>
        /// Undoes RestorePopUp: removes the pop-up and re-enables the main manager.
        /// </summary>
        public void RemoveRestorePopUp()
        {
            _SecondryScreenManager.RemoveGUIItemManager("RestoreCanvas");
            _ScrMainScreenManager.SetEnable(true);
        }

        public void LoadMissionsScreen()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("MainMenuCanvas");
            _ScrMainScreenManager.LoadGUIItemManager("MainMenuMissionCanvas");
        }



        public void LoadPlayerStatsScreen()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("MainMenuCanvas");
            _ScrMainScreenManager.LoadGUIItemManager("PlayerStatusCanvas");
        }
        /// <summary>
        /// Removes the main menu or, failing that, the game-over canvas, then opens the multiplier
        /// canvas.
        /// </summary>
        public void LoadMultiplierCanvas()
        {
            if (_ScrMainScreenManager.GetGUIItemManagerWithName("MainMenuCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("MainMenuCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("GameOverCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("GameOverCanvas");
            }
            _ScrMainScreenManager.LoadGUIItemManager("MultiplierCanvas");
        }
        /// <summary>
        /// Does nothing in the tutorial scene. The gameplay multiplier canvas opened by
        /// VideoAdsPopUp is removed without checking, then at most one of three source screens is
        /// removed.
        /// </summary>
        public void LoadBowlerDetailsCanvas()
        {
		    if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.Tutorials) 
		    {
			    return;
		    }
            _ScrMainScreenManager.RemoveGUIItemManager("MultiplierCanvasGamePlay");
            if (_ScrMainScreenManager.GetGUIItemManagerWithName("MainMenuCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("MainMenuCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("GameOverCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("GameOverCanvas");
            }
            else if (_ScrMainScreenManager.GetGUIItemManagerWithName("MainMenuMissionCanvas"))
            {
                _ScrMainScreenManager.RemoveGUIItemManager("MainMenuMissionCanvas");
            }

            _ScrMainScreenManager.LoadGUIItemManager("BowlerDetailsCanvas");
        }
        /// <summary>
        /// Opens bowler details without removing any screen.
        /// </summary>
        public void LoadBowlerDetails()
        {
            _ScrMainScreenManager.LoadGUIItemManager("BowlerDetailsCanvas");
        }

        /// <summary>
        /// Free builds go through the revive check in CustomVideoAds, while custom builds go
        /// straight to the game-over mission screen; a build type not listed does nothing.
        /// </summary>
        public void LoadReviveCanvas()
        {
		    switch (ExternalInterfaceHandler.Instance.BuildType) 
		    {
		    case eEXTERNAL_Build_Type.Free:
			    CustomVideoAds ();
			    break;
		    case eEXTERNAL_Build_Type.Premium:
			    CustomVideoAds ();
			    break;
		    case eEXTERNAL_Build_Type.Custom:
			    LoadGameOverMissionCanvas (true);
			    break;
		    case eEXTERNAL_Build_Type.CustomWithQuit:
			    LoadGameOverMissionCanvas (true);
			    break;
		    case eEXTERNAL_Build_Type.CustomWithIAP:
			    LoadGameOverMissionCanvas (true);
			    break;
		    case eEXTERNAL_Build_Type.FreeWithOutIAP:
			    CustomVideoAds ();
			    break;
		    case eEXTERNAL_Build_Type.FreeWithAlphonso:
			    CustomVideoAds ();
			    break;
		    }
        }

	    /// <summary>
	    /// Offers a revive only when the score clears the minimum and no revive was offered yet.
	    /// Example: score 30, minimum 20, best 50 gives 30*100/50 = 60, which meets 60, so
	    /// ReviveCanvas loads; a score of 29 gives 58 after integer division and goes to game over
	    /// instead.
	    /// </summary>
	    void CustomVideoAds()
	    {
		    if (GameHandler.instance._iTotalScore >= _MinScoreForPopUp && !_Revive)
		    {
			    // A best score of 0 would divide by zero, so that case goes straight to game over.
			    if (DataHandler.BestScore > 0) {
				    int Percentage = (GameHandler.instance._iTotalScore * 100) / DataHandler.BestScore;
				    if (Percentage >= _MinPercentagePopUp)
					    _ScrMainScreenManager.LoadGUIItemManager ("ReviveCanvas");
				    else
					    LoadGameOverMissionCanvas (true);
			    } else {
				    LoadGameOverMissionCanvas (true);
			    }
		    } 
		    else 
		    {

			    LoadGameOverMissionCanvas (true);
		    }
		    // Set on every path, so the revive decision runs only once.
		    _Revive = true;
	    }

        /// <summary>
        /// LoadBowlerDetailsCanvas later removes this canvas unconditionally.
        /// </summary>
        public void VideoAdsPopUp()
        {
            _ScrMainScreenManager.LoadGUIItemManager("MultiplierCanvasGamePlay");            
        }

        public void RemoveMainPage()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("MainMenuCanvas");
        }

	    /// <summary>
	    /// Removes the revive and gameplay canvases so the game-over mission screen replaces them.
	    /// </summary>
	    public void LoadGameOverMissionCanvas(bool pMission)
	    {
		    _ScrMainScreenManager.RemoveGUIItemManager("ReviveCanvas");
		    _ScrMainScreenManager.RemoveGUIItemManager("GamePlayCanvas");
		    if (pMission) 
		    {
			    _ScrMainScreenManager.LoadGUIItemManager("GameOverMissionCanvas");
		    }
		    else
		    {
			    _ScrMainScreenManager.LoadGUIItemManager("GameOverMissionCanvas");
		    }
	    }

        public void LoadCreditsScreen()
        {
            _ScrMainScreenManager.LoadGUIItemManager("CreditCanvas");
        }

        /// <summary>
        /// Loads the menu before removing the stats screen.
        /// </summary>
        public void ClosePlayerStatsScreen()
        {
            _ScrMainScreenManager.LoadGUIItemManager("MainMenuCanvas");
            _ScrMainScreenManager.RemoveGUIItemManager("PlayerStatusCanvas");
        }
        public void CloseMissionScreen()
        {
            _ScrMainScreenManager.LoadGUIItemManager("MainMenuCanvas");
            _ScrMainScreenManager.RemoveGUIItemManager("MainMenuMissionCanvas");
        }

	    public void CloseMultiplierCanvas()
	    {
		    _ScrMainScreenManager.RemoveGUIItemManager("MultiplierCanvas");
	    }
        public void CloseBowlerDetailsCanvas()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("BowlerDetailsCanvas");
        }
	    public void CloseReviveCanvas()
	    {
		    _ScrMainScreenManager.RemoveGUIItemManager("ReviveCanvas");
	    }
	    public void CloseCreditsScreen()
	    {
		    _ScrMainScreenManager.RemoveGUIItemManager("CreditCanvas");
	    }

        /// <summary>
        /// Replaces the mission game-over screen with the final one and marks the game Ended.
        /// </summary>
        public void LoadGameOverScreen()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("GameOverMissionCanvas");
            _ScrMainScreenManager.LoadGUIItemManager("GameOverCanvas");
            GameHandler.instance._eGameState = eGameState.Ended;
        }
	
	    void LoadReviveScreen()
	    {
            _ScrMainScreenManager.LoadGUIItemManager("ReviveCanvas");
        }
	
	    /// <summary>
	    /// The gameplay-scene check keeps UI calls away from other scenes; the cached canvas is
	    /// used without a null check.
	    /// </summary>
	    public void UpdateBallCount()
	    {
		    if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.GamePlay) 
		    {
			    _mScrGamePlayCanvasRef.UpdateBallText ();
		    }
	    }

	    /// <summary>
	    /// No scene check here; only the free build types update the multiplier text.
	    /// </summary>
	    public void UpdateMultiplerValue()
	    {
		    switch (ExternalInterfaceHandler.Instance.BuildType) 
		    {
		    case eEXTERNAL_Build_Type.Free:
			    _mScrGamePlayCanvasRef.UpdateMultipler ();
			    break;
		    case eEXTERNAL_Build_Type.Premium:
			    _mScrGamePlayCanvasRef.UpdateMultipler ();
			    break;
		    case eEXTERNAL_Build_Type.Custom:
			    break;
		    case eEXTERNAL_Build_Type.CustomWithQuit:
			    break;
		    case eEXTERNAL_Build_Type.CustomWithIAP:
			    break;
		    case eEXTERNAL_Build_Type.FreeWithOutIAP:
			    _mScrGamePlayCanvasRef.UpdateMultipler ();
			    break;
		    case eEXTERNAL_Build_Type.FreeWithAlphonso:
			    _mScrGamePlayCanvasRef.UpdateMultipler ();
			    break;
		    }
	    }

	    public void UpdateScorePerBall()
	    {
		    if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.GamePlay) 
		    {
			    _mScrGamePlayCanvasRef.UpdateBallScoreTxt ();
		    }
	    }

	    /// <summary>
	    /// The only forwarder that also checks the cached canvas for null.
	    /// </summary>
	    public void UpdateScoreCount()
	    {
            if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.GamePlay) 
            {
			    if (_mScrGamePlayCanvasRef != null) 
			    {
				    _mScrGamePlayCanvasRef.UpdateScoreText ();
			    }
            }
        }
	
		public void UpdateOutText()
		{
			if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.GamePlay) 
			{
				_mScrGamePlayCanvasRef.UpdateOutScore ();		
            }
        }
	
        /// <summary>
        /// Passes the shot name and value through unchanged.
        /// </summary>
        public void UpdateShotType(string pType, float pValue)
        {
            if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.GamePlay)
            {
                _mScrGamePlayCanvasRef.UpdateShotType(pType, pValue);
            }
        }

        public void UpdateShotTypeStart(string pType, float pValue)
        {
            if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.GamePlay)
            {
                _mScrGamePlayCanvasRef.UpdateShotTypeStart(pType, pValue);
            }
        }
        /// <summary>
        /// Replaces the pause screen with the loading screen.
        /// </summary>
        public void LoadingScreen()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("PauseScreenCanvas");
            _ScrMainScreenManager.LoadGUIItemManager("LoadingScreenCanvas");

        }

        public void TutorialsFinishCanvas()
        {
            _ScrMainScreenManager.RemoveGUIItemManager("TutorialsCanvas");
            _ScrMainScreenManager.LoadGUIItemManager("TutorialsFinishCanvas");
        }
        /// <summary>
        /// pValue indexes the prefab array and must be within its length.
        /// </summary>
        public void LoadMissionBarPage(int pValue)
        {
            BatBar=Instantiate(_ScrSecondryScreenManager[pValue]);
            Debug.Log("LoadMissionBarPage");
        }

        public void UnloadMissionBarPage()
        {
         Destroy(BatBar);
        }

    /// <summary>
    /// Nested state list used by the _GameState field.
    /// </summary>
    public enum GameState
    {
        None,
        GamePlay,
        Pause,
        BowlerDetails,
    }
}
