/*
 * Builds the mission summary screen shown after a game ends. On Awake it refreshes mission state
 * through the mission handler and fills each slot with the current and next set's mission names,
 * adding a progress suffix to the current ones. It then sizes each column's font to fit its
 * longest line, publishes a score when logged in to Facebook, and resets per-game counters. When
 * the mission handler's animation flag is set, Init replaces the slot texts with the just-finished
 * set, all ticked, and Update slides both panels toward their reference transforms. Tapping the
 * background or pressing Escape returns to the game over screen, and OnDestroy clears the
 * animation flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameOverMissionCanvas : GUIItemsManager {
	public Text _MissionSet;
	/// <summary>
	/// Parallel to _NextMission and _Tick by slot index. The length of _Mission sets how many pack
	/// entries are read, so the other two arrays need at least as many entries.
	/// </summary>
	public Text[] _Mission;
	public Text[] _NextMission;
	public GameObject[] _Tick;
	
	/// <summary>
	/// Moved toward _ReferenceCurrent each frame while the animation flag is set, as _MissionNext
	/// is moved toward _ReferenceNext.
	/// </summary>
	public Transform _MissionCurrent;
	public Transform _MissionNext;
	public Transform _ReferenceCurrent;
	public Transform _ReferenceNext;
	public Vector3 mv_MissionCurrentPosition;
	/// <summary>
	/// Set in Init to the current panel's position before Update starts moving it.
	/// </summary>
	public Vector3 mv_MissionNextPosition;
	
	/// <summary>
	/// Maximum distance each panel moves per Update call, passed straight to Vector3.MoveTowards.
	/// The step is not scaled by frame time.
	/// </summary>
	public float _MoveSpeed = 1f;
	
	
	public eMission _eMission;
	int mi_Count;
	
	/// <summary>
	/// Filled in Awake from the completed set count against a track of 20 sets.
	/// </summary>
	public Image _MissionBar;

	/// <summary>
	/// Plays the button sound for every selected item before checking which item it was.
	/// </summary>
	public override void OnSelectedEvent(GUIItem pItem)
	{
		base.OnSelectedEvent(pItem);
		SoundHandler.instance.ButtonSound();
		// Only the item named BackGround acts beyond the sound. It leaves the page with the same
		// two calls the Escape key uses in Update.
		switch (pItem.name) {
			case "BackGround":
				GuiHandler.instance.LoadGameOverScreen();
				GuiHandler.instance.UnloadMissionBarPage();
				break;
		}
	}
	
	/// <summary>
	/// Init runs first, so missions are refreshed and all slot texts are built before the ad
	/// request and the counter resets below.
	/// </summary>
	void Awake () {
		Init();
		//Call Ads
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads);
		// For example, 5 completed sets gives 0.25. Unity clamps fillAmount to the range 0 to 1,
		// so any count of 20 or more shows a full bar.
		_MissionBar.fillAmount = MissionHandler.Instance._TotalCompletedMissionCount/20.0f;
		GameManager.mInstance.GamePlayActiveObject(false);
		GameHandler.instance._bDoubleScore = false;
		GameHandler.instance._OverTotalRuns = 0;
		GameHandler.instance._MutiplerBallCount = 24;
		SoundHandler.instance.UpdateSound(SoundHandler.eBgSoundStates.MainMenu);
	}
	void Init()
	{
		// These two calls come before InitValueUpdate, which reads the completed count and the
		// mission packs after they have run.
		MissionHandler.Instance.MissionUpdate();
		MissionHandler.Instance.SetMissionData();
		mv_MissionNextPosition = _MissionCurrent.position;
		InitValueUpdate();
		// When set, the slots are rewritten after InitValueUpdate: the current column shows the
		// set just completed, at index count minus 1, with every tick on. The next column shows
		// the set at the completed count. Neither gets a progress suffix, and the font sizes
		// InitValueUpdate chose stay. The completed count must be at least 1 here.
		if(MissionHandler.Instance._AnimationInGameOver)
		{
			for(int i=0;i<_Mission.Length;i++)
			{
				_Mission[i].text = MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount-1]._MissionPack[i]._MissionName.ToUpper();
				_NextMission[i].text = MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionName.ToUpper();
				_Tick[i].SetActive(true);
			}								 
		}
		// These per-game counters are zeroed only after InitValueUpdate has built its texts.
		GameManager.mInstance._BallCount = 0;
		GameHandler.instance._iTotalNoOfBallsFaced = 0;
		//for publishing the score
		if(CFBHelper.Instance.IsFBLoggedIn)
		{
			// Publishes the saved best score when the Facebook score is at least this game's
			// total, and otherwise this game's total, each rounded up with CeilToInt. For example,
			// a PlayerScore of 120 against a total of 90 publishes BestScore.
			if(CFBHelper.Instance.PlayerScore >= GameHandler.instance._iTotalScore)
			{
				CFBHelper.Instance.PublishScore(Mathf.CeilToInt(DataHandler.BestScore));
				Debug.Log(DataHandler.BestScore);
			}
			else
			{
				CFBHelper.Instance.PublishScore(Mathf.CeilToInt(GameHandler.instance._iTotalScore));
				Debug.Log(GameHandler.instance._iTotalScore);
			}
			Debug.Log("FaceBookScore"+CFBHelper.Instance.PlayerScore);
		}
		
		// Achievement checks run last, after the mission data has been refreshed and the score
		// published.
		AcheiementHandler.Instance.MissionCheck();
		AcheiementHandler.Instance.AchievementUpdate(0);
	}
	
	void Start ()
	{
		// Unity calls Start after Awake, so this reset comes after Init has already built the
		// mission texts from this game's stats.
		GameHandler.instance.ResetAtGameOver();
	}
	
	void OnLogInCall()
	{
		Debug.Log("Debug 1");
	}
	
	
	void CallBackFunction()
	{
	}
	
	void NewFriendsCallBack()
	{
	}
	
	void Update () {
		// Vector3.MoveTowards never overshoots, so each panel stops exactly on its reference
		// position and stays there on later frames.
		if(MissionHandler.Instance._AnimationInGameOver)
		{
			_MissionCurrent.position = Vector3.MoveTowards(_MissionCurrent.position,_ReferenceCurrent.position,_MoveSpeed);
			_MissionNext.position = Vector3.MoveTowards(_MissionNext.position,_ReferenceNext.position,_MoveSpeed);
		}
		// Same exit as tapping the background, but without the button sound.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GuiHandler.instance.LoadGameOverScreen();
			GuiHandler.instance.UnloadMissionBarPage();
			Debug.Log("GameOver");
		}
	}
	void OnDestroy()
	{
		// Clearing the flag here means a later instance of this screen builds its slots without
		// the slide or the all-ticked previous set, unless the flag is set again.
		MissionHandler.Instance._AnimationInGameOver = false;
	}
	
	/// <summary>
	/// Fills slot i from pack i of the set at the completed count: first the name in upper case,
	/// then a "(progress/target )" suffix chosen by mission type. A completed mission shows
	/// target/target instead of the live progress. Ticks are only switched on here, never off, so
	/// an unfinished slot keeps the tick state the scene gives it.
	/// </summary>
	void InitValueUpdate()
	{
		// Sets are numbered from 1 on screen, so 3 completed sets shows MISSION SET 4. The
		// analytics call receives the raw count.
		_MissionSet.text = "MISSION SET "+((MissionHandler.Instance._TotalCompletedMissionCount+1));
		GoogleAnalyticsHandler.mInstance.MissionUpdate(MissionHandler.Instance._TotalCompletedMissionCount);
		// Reads sets at the completed count and count+1 (the last set is its own next). Each pack
		// needs at least _Mission.Length entries.
		for(int i=0;i<_Mission.Length;i++)
		{
			_Mission[i].text = MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionName.ToUpper();
			_NextMission[i].text = MissionHandler.Instance._Mission[Mathf.Min(MissionHandler.Instance._TotalCompletedMissionCount+1, MissionHandler.Instance._Mission.Length-1)]._MissionPack[i]._MissionName.ToUpper();
			if(MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
			{
				_Tick[i].SetActive(true);
			}
			
			// Every case appends "(current/target )". For example, Mission_Six with 2 sixes this
			// game and a target of 5 appends "(2/5 )".
			switch(MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._eMissionType)
			{
				case eMissionType.Mission_Score:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(GameHandler.instance._iTotalScore)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				// The stored target is divided by six and compared with this game's over count.
				// For example, a target of 30 shows "(n/5 )".
				case eMissionType.Mission_Overs:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+GameHandler.instance._iOverCount+"/"+((MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount)/6)+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+((MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount)/6)+"/"+((MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount)/6)+" )";
					break;
				// Mission_Perefect_OutCount appends nothing, and Mission_Score_In_BallCount
				// appends an empty string on both paths, so both show only the name.
				case eMissionType.Mission_Perefect_OutCount:
					break;
				case eMissionType.Mission_Score_In_BallCount:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"";
						else
							_Mission[i].text = _Mission[i].text+"";
					break;
				case eMissionType.Mission_Six:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(GameHandler.instance._iNumberOfSixes)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";
					break;
				
				case eMissionType.Mission_Four:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(GameHandler.instance._iNumberOfFours)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				// Reads the run length of consecutive sixes from GameHandler, not this game's
				// total number of sixes.
				case eMissionType.Mission_Six_Continually:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+GameHandler.instance._ContinuallySix+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				case eMissionType.Mission_Four_Continually:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+GameHandler.instance._ContinuallyFour+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";
					break;
				
				
				// The OverAll types take their progress from MissionHandler's running totals
				// rather than this game's GameHandler counters.
				case eMissionType.Mission_Score_OverAll:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(MissionHandler.Instance._TotalGameScore)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				
				// Both sides are divided by six. For example, 45 total balls against a target of
				// 60 shows "(7/10 )".
				case eMissionType.Mission_Over_OverAll:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._TotalBallCount/6+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount/6+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount/6+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount/6+" )";	
					break;
				case eMissionType.Mission_Six_OverAll:	
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._TotalSixCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				case eMissionType.Mission_Four_OverAll:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._TotalFourCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				// The One, Two and Three types read per-game counters held by MissionHandler,
				// while their OverAll variants below read its running totals.
				case eMissionType.Mission_One:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(MissionHandler.Instance._iOneRuns)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				case eMissionType.Mission_Two:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(MissionHandler.Instance._iTwoRuns)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";
					break;
				case eMissionType.Mission_Three:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(MissionHandler.Instance._iThreeRuns)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				
				case eMissionType.Mission_One_OverAll:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(MissionHandler.Instance._TotalOneRuns)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				case eMissionType.Mission_Two_OverAll:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(MissionHandler.Instance._TotalTwoRuns)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";
					break;
				case eMissionType.Mission_Three_OverAll:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+(MissionHandler.Instance._TotalThreeRuns)+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					break;
				// Mission_OverFour and Mission_OverSix read GameHandler's _OverFour and _OverSix
				// against the target without dividing by six.
				case eMissionType.Mission_OverFour:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+GameHandler.instance._OverFour+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
					
					break;
				case eMissionType.Mission_OverSix:
						if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
							_Mission[i].text = _Mission[i].text+"("+GameHandler.instance._OverSix+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";	
						else
							_Mission[i].text = _Mission[i].text+"("+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+"/"+MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount+" )";
					break;
			}
		}
		// The font size is 700 divided by the longest text length in the current column, capped at
		// 28 and then truncated to an int. A longest line of 40 characters gives 17, while one of
		// 20 gives 35, which is capped to 28. Lengths include the progress suffix.
		int mMaxLength = 0;
		float mMaxvalue = 0f;
		for(int j=0;j<_Mission.Length;j++)
		{
			string mString = (_Mission[j].text).ToString();
			if(mString.Length > mMaxLength){
				mMaxLength = mString.Length;
				
			}
			Debug.Log(mString.Length);
		}
		mMaxvalue = 0 +(700f/mMaxLength);
		if(mMaxvalue>28){mMaxvalue = 28f;}
		Debug.Log("mMaxvalue "+mMaxvalue);
		
		for(int k=0;k<_Mission.Length;k++)
		{
			_Mission[k].fontSize = (int)mMaxvalue;
		}
		
		// The next column is fitted the same way but separately, so the two columns can end up
		// with different font sizes.
		int mMaxLength2 =0;
		float mMaxvalue2 = 0f;
		for(int k=0;k<_NextMission.Length;k++)
		{
			string mString2 = (_NextMission[k].text).ToString();
			if(mString2.Length > mMaxLength2){
				mMaxLength2 = mString2.Length;
				
			}
			Debug.Log(mString2.Length);
		}
		mMaxvalue2 = 0 +(700f/mMaxLength2);
		if(mMaxvalue2>28){mMaxvalue2 = 28f;}
		Debug.Log("mMaxvalue2 "+mMaxvalue2);
		for(int k=0;k<_NextMission.Length;k++)
		{
			_NextMission[k].fontSize = (int)mMaxvalue2;
		}
	}
}
