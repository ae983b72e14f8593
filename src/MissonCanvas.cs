/*
 * Fills the mission screen from the shared MissionHandler state and handles its buttons. Start
 * runs the screen's entry and sets the progress bar from the number of completed sets. It then
 * logs an analytics event and shows the continue prompt only when the player arrived by pressing
 * play, before calling Init. Init writes the set title, the current and next mission names, the
 * ticks and a progress suffix for each mission type. It then gives every mission text one font
 * size that fits the longest line. The back button, the Escape key and a background tap each move
 * to another screen, and OnDestroy clears the shared flags that Start and the background tap read.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is used to update the Mission screen values from the Mission Handler file.
/// </summary>
public class MissonCanvas : GUIItemsManager
{
	/// <summary>
	/// The Mission Set Text.
	/// </summary>
	public Text _MissionSet;

	/// <summary>
	/// The Mission current text.
	/// </summary>
	public Text[] _Mission;
		/// <summary>
		/// The Mission next text.
		/// </summary>
	public Text[] _NextMission;
	/// <summary>
	/// The tick for completed missions.
	/// </summary>
	public GameObject[] _Tick;

	/// <summary>
	/// The mission current position reference object.
	/// </summary>
	public Transform _MissionCurrent;

	/// <summary>
	/// The mission next position reference object.
	/// </summary>
	public Transform _MissionNext;

	/// <summary>
	/// The reference current position reference object.
	/// </summary>
	public Transform _ReferenceCurrent;

	/// <summary>
	/// The reference next position reference object.
	/// </summary>
	public Transform _ReferenceNext;

	/// <summary>
	/// Of these two, only mv_MissionNextPosition is written here, in Init, where it takes the
	/// current anchor's world position.
	/// </summary>
	public Vector3 mv_MissionCurrentPosition;
	public Vector3 mv_MissionNextPosition;

	/// <summary>
	/// The move speed to move the current Mission object to next position object.
	/// </summary>
	public float _MoveSpeed = 1f;

	public enum eMission
	{
		None,
		ShiftToNext
	}
	public eMission _eMission;
	int mi_Count;

	public Image _MissionBar;
	public GameObject _TouchtoContinueText;
	/// <summary>
	/// Item Handling.
	/// </summary>
	/// <param name="pItem">P item.</param>
	public override void OnSelectedEvent(GUIItem pItem)
	{
		// Base handling runs first, then the click sound plays for every item, including names
		// that match neither case below.
		base.OnSelectedEvent(pItem);
		SoundHandler.instance.ButtonSound();
		switch (pItem.name)
		{
		// Returns to the menu, removes this page and asks the external layer to hide the banner
		// ads; Update runs the same three steps on Escape.
		case "BackButton":
			GuiHandler.instance.LoadMenuScreen ();
			GuiHandler.instance.UnloadMissionBarPage ();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
			break;
		case "BackGround":
			// A background tap moves on to the bowler details only when the screen was opened from
			// the play button; otherwise the tap does nothing beyond the sound.
			if (GuiHandler.instance.isPlayButtonClick)
			{
				GuiHandler.instance.LoadBowlerDetailsCanvas ();
				GuiHandler.instance.UnloadMissionBarPage ();
			}

			break;
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	void Start()
	{
		BeginEntry ();
		// Dividing by 20f gives a fractional fill of completed sets out of 20, so 5 completed sets
		// fill a quarter of the bar (0.25).
		_MissionBar.fillAmount = MissionHandler.Instance._TotalCompletedMissionCount / 20f;
		GoogleAnalyticsHandler.mInstance.MissionScreenNative ();
		// The prompt appears under the same condition that lets a background tap advance in
		// OnSelectedEvent.
		if (GuiHandler.instance.isPlayButtonClick)
			_TouchtoContinueText.SetActive (true);
		else
			_TouchtoContinueText.SetActive (false);
		// Init runs after BeginEntry and the bar update, so all mission texts are filled within
		// this same Start.
		Init ();

	}

	/// <summary>
	/// Clearing both flags means the next instance of this screen starts outside the play flow
	/// unless isPlayButtonClick is set again before its Start runs.
	/// </summary>
	private void OnDestroy()
	{
		GuiHandler.instance.isPlayButtonClick = false;
		MissionHandler.Instance._AnimationInGameOver = false;
	}
	/// <summary>
	/// The current set is read at index _TotalCompletedMissionCount without clamping, so that count
	/// must be a valid index into MissionHandler.Instance._Mission. _NextMission, _Tick and each
	/// set's _MissionPack need at least as many entries as _Mission.
	/// </summary>
	void Init()
	{
		// Sets are numbered from one, so with 0 completed sets the title reads MISSION SET 1.
		_MissionSet.text = "MISSION SET " + (MissionHandler.Instance._TotalCompletedMissionCount + 1);
		for (int i = 0; i < _Mission.Length; i++)
		{
			_Mission[i].text = MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionName.ToUpper();
			// The next set is read at count plus one; on the last set it is that set again.
			_NextMission[i].text = MissionHandler.Instance._Mission[Mathf.Min(MissionHandler.Instance._TotalCompletedMissionCount+1, MissionHandler.Instance._Mission.Length-1)]._MissionPack[i]._MissionName.ToUpper();
			// Ticks are only switched on here, never off, so unfinished missions keep whatever
			// tick state the scene gave them.
			if (MissionHandler.Instance._Mission [MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack [i]._Completed) 
			{
				_Tick [i].SetActive (true);
			}
			// Each case appends a progress suffix to the upper-cased name. Per-game types show a
			// fixed 0 while unfinished, because no running value is read for them. Every finished
			// mission shows its target on both sides, as in (10/10 ).
			switch (MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._eMissionType)
			{
			case eMissionType.Mission_Score:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "( 0/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			// The target is divided by 6 before display, so a target of 12 shows as ( 0/2 ).
			case eMissionType.Mission_Overs:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "( 0/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount / 6 + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount / 6 + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount / 6 + " )";
				break;
			// This type appends nothing, so its text is the mission name alone.
			case eMissionType.Mission_Perefect_OutCount:
				break;
			// Both branches append an empty string, so this type also shows only the name.
			case eMissionType.Mission_Score_In_BallCount:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "";
				else
					_Mission[i].text += "";
				break;
			case eMissionType.Mission_Six:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "( 0/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_Four:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "( 0/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_Six_Continually:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "( 0/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_Four_Continually:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "( 0/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			// Overall types compare a running total kept by MissionHandler with the target while
			// unfinished; a total score of 340 against 1000 gives (340/1000 ).
			case eMissionType.Mission_Score_OverAll:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._TotalGameScore+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			// Both the running ball total and the target are divided by 6, so 42 balls against a
			// target of 60 shows (7/10 ).
			case eMissionType.Mission_Over_OverAll:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._TotalBallCount/6+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount / 6 + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount / 6 + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount / 6+ " )";
				break;
			case eMissionType.Mission_Six_OverAll:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._TotalSixCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_Four_OverAll:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._TotalFourCount+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_One :
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._iOneRuns+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_Two :
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._iTwoRuns+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_Three :
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._iThreeRuns+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_One_OverAll:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._TotalOneRuns+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_Two_OverAll:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._TotalTwoRuns+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_Three_OverAll:
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+MissionHandler.Instance._TotalThreeRuns+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			// These two types read their current value from GameHandler.instance rather than
			// MissionHandler.
			case eMissionType.Mission_OverFour : 
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+GameHandler.instance._OverFour+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			case eMissionType.Mission_OverSix :
				if(!MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed)
					_Mission[i].text += "("+GameHandler.instance._OverSix+"/"+ MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				else
					_Mission[i].text += "(" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + "/" + MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._MissionCount + " )";
				break;
			}
		}
		// Copies the current anchor's world position into mv_MissionNextPosition.
		mv_MissionNextPosition = _MissionCurrent.position;

		// mLimt ends as the length of the longest mission text, with the suffix added by the
		// switch above included.
		int mLimt = 0;
		for (int i = 0; i < _Mission.Length; i++)
		{
			string Value = _Mission [i].text.ToString ();
			if (Value.Length > mLimt)
				mLimt = Value.Length;
			Debug.Log (Value.Length);
		}
		float mMinvalue = 0f;
		// The font size shrinks as the longest line grows. 35 characters give 700/35 = 20, while
		// 20 characters give 35, which is capped to 28. If every text is empty, mLimt stays 0, the
		// float division yields infinity and the cap again gives 28.
		float mMaxvalue = mMinvalue + (700f / mLimt);
		if (mMaxvalue > 28f)
			mMaxvalue = 28f;
		Debug.Log ("mMaxvalue " + mMaxvalue);
		for (int i = 0; i < _Mission.Length; i++)
		{
			// One size for all rows keeps them uniform; the cast drops the fraction, so 700/30 =
			// 23.33 becomes 23.
			_Mission[i].fontSize = (int) mMaxvalue;
		}
	}

	void Update()
	{
		// The Escape key repeats the BackButton case.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GuiHandler.instance.LoadMenuScreen ();
			GuiHandler.instance.UnloadMissionBarPage ();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
		}
	}

	void MissionUpdate()
	{
		 
	}
}
