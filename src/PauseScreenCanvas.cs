/*
 * Runs the pause screen: it freezes game time, lists the current mission set with each mission's
 * progress, and handles resume, return to menu and sound toggling. Start sets time to zero and
 * fills the mission texts through Init, and OnDestroy sets time back to normal speed. Pressing
 * Escape in Update and clicking ResumeButton in OnSelectedEvent run the same resume steps. Sound
 * state is kept in the PlayerPrefs key "SoundStatus", which Start reads and SetSoundButton writes.
 * Mission data comes from MissionHandler.Instance, and the entry shown is the one at index
 * _TotalCompletedMissionCount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

// Class Declaration  

public class PauseScreenCanvas : GUIItemsManager 
{	
	/// <summary>
	/// Sound toggle pair: when "SoundStatus" is 1 the off object is shown, and when it is 0 the on
	/// object is shown, so exactly one is active after Start or SetSoundButton.
	/// </summary>
	public GameObject _GoSoundOn;
	public GameObject _GOSoundOff;
	public Text _MissionSet;
	/// <summary>
	/// Index i here matches _Tick[i] and _MissionPack[i], so _Tick and the mission pack need at
	/// least as many entries as this array.
	/// </summary>
	public Text[] _Mission;
	public Text[] _NextMission;
	public GameObject[] _Tick;
	/// <summary>
	/// Filled by the completed-set count over 20, e.g. 5 completed sets gives 0.25; Unity clamps
	/// fillAmount to 0..1, so counts above 20 show a full bar.
	/// </summary>
	public Image _MissionBar;
	/// <summary>
	/// Replaced in Start by the object named "PauseButton", which is hidden while this screen is
	/// open and shown again on resume.
	/// </summary>
	public GameObject _PauseScreen;
	void Awake()
	{
		// Asks the external interface for a full-screen ad with the argument "2" as soon as the
		// screen is created.
		ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2");
	}
	// Use this for initialization
	void Start () 
	{
		// A timeScale of zero stops time-scaled gameplay, but Update still runs each frame, so the
		// Escape check keeps working; OnDestroy sets it back to 1.
		Time.timeScale = 0.0f; 
		BeginEntry();
		// GetInt returns 0 when the key is missing, so on first run the sound-on object is shown;
		// values other than 0 or 1 change neither object.
		int mSound =  PlayerPrefs.GetInt("SoundStatus");
		if(mSound == 1)
		{
			_GOSoundOff.SetActive(true);
			_GoSoundOn.SetActive(false);
		}
		else if(mSound == 0)
		{
			_GoSoundOn.SetActive(true);
			_GOSoundOff.SetActive(false);
		}
		Init();
		// Background full-screen ads are switched on while paused, and both resume paths switch
		// them off again.
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate ;
		_MissionBar.fillAmount =    MissionHandler.Instance._TotalCompletedMissionCount /20f;
		// GameObject.Find only returns active objects, so this lookup must happen before the
		// button is hidden; a second search after SetActive(false) would find nothing.
		_PauseScreen  = GameObject.Find("PauseButton");
		_PauseScreen.SetActive(false);
	}
	void Init()
	{
		// Shows a 1-based set number: with 0 completed sets the label reads "MISSION SET 1".
		_MissionSet.text  = "MISSION SET "+ (MissionHandler.Instance._TotalCompletedMissionCount+1);

		for(int i =0;i< _Mission.Length;i ++)
		{
			// Each row starts as the upper-cased mission name, and the switch below appends a
			// "(current/target )" suffix chosen by mission type.
			_Mission[i].text  = MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionName.ToUpper();
			// The tick is only switched on here and never switched off, so it relies on the prefab
			// starting with ticks hidden.
			if( MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
			{
				_Tick[i].SetActive(true);
			}
			switch (MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._eMissionType)
			{
			// Uses the current match score from GameHandler; a completed mission shows
			// target/target, so the text never shows more than the goal.
			case eMissionType.Mission_Score:
			{	
				if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+  GameHandler.instance._iTotalScore +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
				else
					_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
			}	
			break;
			// The target is divided by 6 to show it in overs, e.g. a target of 30 shows as 5,
			// while the current value is GameHandler's over count as is.
			case eMissionType.Mission_Overs:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text += "("+  GameHandler.instance._iOverCount  +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount/6 +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount/6+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount/6 +" )";
				}
				break;
			// This case and the score-in-ball-count case add nothing, so those rows show only the
			// mission name, and the font sizing below only counts that name.
			case eMissionType.Mission_Perefect_OutCount:
				{
	
				}
				break;
			case eMissionType.Mission_Score_In_BallCount:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="";	
					else
						_Mission[i].text +="";
				}
				break;
			// Sixes, fours and their consecutive-hit versions use per-match counters from
			// GameHandler.
			case eMissionType.Mission_Six:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ GameHandler.instance._iNumberOfSixes  +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";

				}
				break;
			case eMissionType.Mission_Four:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ GameHandler.instance._iNumberOfFours  +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";

				}
				break;
			case eMissionType.Mission_Six_Continually:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ GameHandler.instance._ContinuallySix  +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";

				}
				break;
			case eMissionType.Mission_Four_Continually:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ GameHandler.instance._ContinuallyFour  +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			// The OverAll cases use running totals kept by MissionHandler instead of the per-match
			// counters from GameHandler.
			case eMissionType.Mission_Score_OverAll:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._TotalGameScore  +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			// Both the total ball count and the target are divided by 6, so progress and goal are
			// both shown in overs, e.g. 45 balls toward 60 shows as (7/10 ) if both values are
			// integers.
			case eMissionType.Mission_Over_OverAll:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._TotalBallCount/6 +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount /6 +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount/6+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount /6+" )";
				}
				break;
			case eMissionType.Mission_Six_OverAll:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._TotalSixCount +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";

				}
				break;
			case eMissionType.Mission_Four_OverAll:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._TotalFourCount +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			// Single, double and triple run counts are read from MissionHandler, not from
			// GameHandler as the six and four counts are.
			case eMissionType.Mission_One:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._iOneRuns +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";

				}
				break;
			case eMissionType.Mission_Two:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._iTwoRuns +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			case eMissionType.Mission_Three:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._iThreeRuns +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			case eMissionType.Mission_One_OverAll:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._TotalOneRuns +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			case eMissionType.Mission_Two_OverAll:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._TotalTwoRuns +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			case eMissionType.Mission_Three_OverAll:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ MissionHandler.Instance._TotalThreeRuns +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			// Boundary-per-over counts come from GameHandler; any mission type without a case here
			// keeps just its name.
			case eMissionType.Mission_OverFour:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ GameHandler.instance._OverFour +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			case eMissionType.Mission_OverSix:
				{
					if( !MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
						_Mission[i].text +="("+ GameHandler.instance._OverSix +"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";	
					else
						_Mission[i].text +="("+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount +" )";
				}
				break;
			}
		}

		// The longest row text decides one font size shared by all rows, so the rows keep the same
		// size.
		int mMaxValue=0;

		for(int i =0; i< _Mission.Length;i++)
		{
			string str = _Mission[i].text.ToString();
			if(str.Length > mMaxValue)
			{
				mMaxValue = str.Length;
			}
			Debug.Log(str.Length);
		}

		float mDefaultValue=0;
		// The size is 700 divided by the longest length, capped at 28: a longest text of 35
		// characters gives 20, and one of 20 characters gives 35, which is capped to 28. If every
		// text is empty the float division gives infinity, which the cap also turns into 28.
		float  mSetValue = mDefaultValue + 700f/mMaxValue;
		if(mSetValue >28)
		{
			mSetValue = 28;
		}

		Debug.Log("mMaxvalue "+mSetValue);

		for(int i =0;i< _Mission.Length;i ++)
		{
			// The cast cuts off the fraction, e.g. 700/30 = 23.33 becomes font size 23.
			_Mission[i].fontSize = (int)mSetValue;
		}

	}
	// Update is called once per frame
	void Update () 
	{
		// Escape, which is also the Android back button, runs the same steps as ResumeButton, so
		// the two blocks must be changed together.
		if (Input.GetKeyDown (KeyCode.Escape))           
		{
			GuiHandler.instance.LoadResumeScreen();
			GuiHandler.instance.UnloadMissionBarPage();
			// Looks up the batsman by name each time, so an object with that exact name must be
			// active in the scene, or GetComponent is called on null.
			GameObject.Find("RightHandBatsMan").GetComponent<PlayerAnimController>().DisableInputs();
			PlayerHandler.instance._ControlsPlay = true;
			ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate ;
			_PauseScreen.SetActive(true);
		}
	}

	/// <summary>
	/// The base handler runs first, then the click sound plays, then the action is chosen by the
	/// clicked GameObject's name, so these names must match the scene hierarchy exactly.
	/// </summary>
	public override void OnSelectedEvent(GUIItem pItem)
	{
		base.OnSelectedEvent(pItem);
		SoundHandler.instance.ButtonSound(1.0f);
		switch(pItem.name)
		{
		case "ResumeButton":
			GuiHandler.instance.LoadResumeScreen();
			GuiHandler.instance.UnloadMissionBarPage();
			GameObject.Find("RightHandBatsMan").GetComponent<PlayerAnimController>().DisableInputs();
			PlayerHandler.instance._ControlsPlay = true;
			ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate ;
			_PauseScreen.SetActive(true);
			break;
		case "MenuButton":
			// Going back to the menu hides banner ads and reports the exit to analytics before the
			// loading screen is requested.
			ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.Hide_Banner_Ads );
			GoogleAnalyticsHandler.mInstance.OnPauseeExitSession();
			GuiHandler.instance.LoadingScreen();
			Debug.Log("Load main Shene");
			break;
		// The on-button is visible while sound is enabled, so clicking it stores 1 and shows the
		// off-button; SoundVolumeSet runs after the PlayerPrefs write, so anything it reads from
		// the key already sees the new value.
		case "SoundOnButton":
			SetSoundButton( false );
			SoundHandler.instance.SoundVolumeSet();
			break;
		case "SoundOffButton":
			SetSoundButton( true );
			SoundHandler.instance.SoundVolumeSet();
			break;
		}
	}

	/// <summary>
	/// true stores 0 and shows the on object, false stores 1 and shows the off object, which
	/// matches the mapping Start uses when it reads the key.
	/// </summary>
	void SetSoundButton( bool pValue )
	{
		if(pValue == true)
		{
			PlayerPrefs.SetInt("SoundStatus",0);
			_GOSoundOff.SetActive(false);
			_GoSoundOn.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("SoundStatus",1);
			_GoSoundOn.SetActive(false);
			_GOSoundOff.SetActive(true);
		}
	}

	void OnDestroy() 
	{
		// Undoes the freeze set in Start; game time stays at 0 until this object is destroyed or
		// some other code resets timeScale.
		Time.timeScale = 1.0f;

	}

}// End of Class
