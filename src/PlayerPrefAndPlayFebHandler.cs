/*
 * Copies a player's cricket stats and mission progress between local PlayerPrefs and the user-data
 * store held by CPlayFabHelper.Instance._UserData. RestoreValueFromId pulls each stored int into
 * PlayerPrefs, reads it back into GameHandler.instance, mirrors it into MissionHandler.Instance,
 * rebuilds mission completion flags, then sends and publishes the best score.
 * ResetEmailIdDataFromDevice and SetMaxScore go the other way, writing PlayerPrefs values into the
 * store and calling SendDatatoServer, whose result is only logged by CheckSynchStatus. PlayerPrefs
 * keys are the shared hub, so a key name must match in every direction it is copied.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPrefAndPlayFebHandler : MonoBehaviour {


	public string _TitleId;

	public Text _text;
	/// <summary>
	/// Static handle to this component; it stays null until Start runs, so other scripts must not
	/// reach it earlier in the frame order.
	/// </summary>
	public static PlayerPrefAndPlayFebHandler instance;
	public int _TotalScore;
	public int _MaxScore;
	// Use this for initialization
	void Start () {

		// If more than one of these components exists, the last one to run Start owns the static
		// handle.
		instance = this;

	

	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Pushes whatever the SetIntForKey calls have staged to the server; the outcome arrives later
	/// through CheckSynchStatus.
	/// </summary>
	void SendDatatoServer()
	{

		CPlayFabHelper.Instance._UserData.SyncDataToServer(CheckSynchStatus);
	
	}

	/// <summary>
	/// Callback shaped as (success, message): on success it reads the "Best" key back from the
	/// store and logs it, on failure it logs the message text in pStr.
	/// </summary>
	void GetUserDataCallBack(bool pSuccess,string pStr)
	{

		if (pSuccess)
		{
			Debug.Log("Restored");
			
			int testInt = CPlayFabHelper.Instance._UserData.GetIntForKey("Best");
			Debug.Log("testInt" + testInt);
		
		}
		else
		{
			Debug.Log("Login is true + Call back is true + can not get the user data" + pStr);

		}

	}

	/// <summary>
	/// Only logs the sync result; there is no retry, so after a failure the values stay as they
	/// were on the server until another sync is requested.
	/// </summary>
	void CheckSynchStatus(bool Successs,string pStr)
	{

		if (Successs)
		{
			Debug.Log("DataSynchToServerSuccessFully");
		}
		else
		{
			Debug.Log("DataSynchFailsed");
		}
	}
	/// <summary>
	/// Order matters here: the store values are written into PlayerPrefs first, and the game
	/// objects are then filled from PlayerPrefs, so all three end up holding the same restored
	/// numbers. GameHandler.instance and MissionHandler.Instance must already exist when this runs.
	/// </summary>
	public void RestoreValueFromId()
	{
		PlayerPrefs.SetInt("Best", CPlayFabHelper.Instance._UserData.GetIntForKey("Best"));
		PlayerPrefs.SetInt("FaceBookLogin", CPlayFabHelper.Instance._UserData.GetIntForKey("FaceBookLogin"));
		PlayerPrefs.SetInt("PreScore", CPlayFabHelper.Instance._UserData.GetIntForKey("PreScore"));
		PlayerPrefs.SetInt("TotalGameScore", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalGameScore"));
		PlayerPrefs.SetInt("TotalRunScoredAll", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalRunScoredAll"));
		PlayerPrefs.SetInt("TotalBallCount", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalBallCount"));
		PlayerPrefs.SetInt("TotalBallFacedAll", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalBallFacedAll"));
		PlayerPrefs.SetInt("TotalSixCount", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalSixCount"));
		PlayerPrefs.SetInt("TotalSixHittedAll", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalSixHittedAll"));
		PlayerPrefs.SetInt("TotalFourCount", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalFourCount"));
		PlayerPrefs.SetInt("TotalFourHittedAll", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalFourHittedAll"));
		PlayerPrefs.SetInt("TotalMatchCount", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalMatchCount"));
		PlayerPrefs.SetInt("HalfCentury", CPlayFabHelper.Instance._UserData.GetIntForKey("HalfCentury"));
		PlayerPrefs.SetInt("Century", CPlayFabHelper.Instance._UserData.GetIntForKey("Century"));
		// The unindexed "CurrentFirstMission" key is restored here, separately from the three
		// indexed keys handled in the loop further down.
		PlayerPrefs.SetInt("CurrentFirstMission", CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission"));
	
		PlayerPrefs.SetInt("TotalMissionSetCompleted", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalMissionSetCompleted"));
		PlayerPrefs.SetInt("TotalOneRuns", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalOneRuns"));
		PlayerPrefs.SetInt("TotalOneRunsOverAll", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalOneRunsOverAll"));
		PlayerPrefs.SetInt("TotalTwoRuns", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalTwoRuns"));
		PlayerPrefs.SetInt("TotalTwoRunsOverAll", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalTwoRunsOverAll"));
		PlayerPrefs.SetInt("TotalThreeRuns", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalThreeRuns"));
		PlayerPrefs.SetInt("TotalThreeRunsOverAll", CPlayFabHelper.Instance._UserData.GetIntForKey("TotalThreeRunsOverAll"));
		


		// Each GameHandler field is read back from the PlayerPrefs key just written above, so it
		// equals the stored value; for example a stored TotalSixCount of 12 becomes _TotalSixCount
		// = 12.
		GameHandler.instance._TotalGameScore = PlayerPrefs.GetInt("TotalGameScore");
		GameHandler.instance._TotalBallCount = PlayerPrefs.GetInt("TotalBallCount");
		GameHandler.instance._TotalSixCount = PlayerPrefs.GetInt("TotalSixCount");
		GameHandler.instance._TotalFourCount = PlayerPrefs.GetInt("TotalFourCount");
		GameHandler.instance._iTotalMatch = PlayerPrefs.GetInt("TotalMatchCount");
		GameHandler.instance._iTotalRunScoredAll = PlayerPrefs.GetInt("TotalRunScoredAll");
		GameHandler.instance._iTotalBallFacedAll = PlayerPrefs.GetInt("TotalBallFacedAll");
		GameHandler.instance._iTotalSixHittedAll = PlayerPrefs.GetInt("TotalSixHittedAll");
		GameHandler.instance._iTotalFourHittedAll = PlayerPrefs.GetInt("TotalFourHittedAll");
		GameHandler.instance._iHalfCentury = PlayerPrefs.GetInt("HalfCentury");
		GameHandler.instance._iCentury = PlayerPrefs.GetInt("Century");
		GameHandler.instance._TotalOneRuns = PlayerPrefs.GetInt("TotalOneRuns");
		GameHandler.instance._TotalTwoRuns = PlayerPrefs.GetInt("TotalTwoRuns");
		GameHandler.instance._TotalThreeRuns = PlayerPrefs.GetInt("TotalThreeRuns");
		GameHandler.instance._TotalOneRunsOverAll = PlayerPrefs.GetInt("TotalOneRunsOverAll");
		GameHandler.instance._TotalTwoRunsOverAll = PlayerPrefs.GetInt("TotalTwoRunsOverAll");
		GameHandler.instance._TotalThreeRunsOverAll = PlayerPrefs.GetInt("TotalThreeRunsOverAll");



		// MissionHandler copies its counters from GameHandler rather than PlayerPrefs, so this
		// block must stay after the GameHandler block. Match count, half-century and century
		// totals are not copied into MissionHandler.
		MissionHandler.Instance._TotalGameScore = GameHandler.instance._TotalGameScore;
		MissionHandler.Instance._TotalBallCount = GameHandler.instance._TotalBallCount;
		MissionHandler.Instance._TotalSixCount = GameHandler.instance._TotalSixCount;
		MissionHandler.Instance._TotalFourCount = GameHandler.instance._TotalFourCount;
		MissionHandler.Instance._ScoreOverAll = GameHandler.instance._iTotalRunScoredAll;
		MissionHandler.Instance.OverOverAll = GameHandler.instance._iTotalBallFacedAll;
		MissionHandler.Instance._SixOverAll = GameHandler.instance._iTotalSixHittedAll;
		MissionHandler.Instance._FourOverAll = GameHandler.instance._iTotalFourHittedAll;
		MissionHandler.Instance._TotalOneRuns = GameHandler.instance._TotalOneRuns;
		MissionHandler.Instance._TotalTwoRuns = GameHandler.instance._TotalTwoRuns;
		MissionHandler.Instance._TotalThreeRuns = GameHandler.instance._TotalThreeRuns;
		MissionHandler.Instance._TotalOneRunsOverAll = GameHandler.instance._TotalOneRunsOverAll;
		MissionHandler.Instance._TotalTwoRunsOverAll = GameHandler.instance._TotalTwoRunsOverAll;
		MissionHandler.Instance._TotalThreeRunsOverAll = GameHandler.instance._TotalThreeRunsOverAll;

		// Clears every pack flag first, so restoring a lower progress level than the device had
		// does not leave later sets marked complete. Each mission is assumed to have at least
		// three packs.
		for (int i = 0; i < MissionHandler.Instance._Mission.Length; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				MissionHandler.Instance._Mission[i]._MissionPack[j]._Completed = false;
			}
		
		}
		// Count of fully finished mission sets; sets 0 to count-1 are marked complete below, in
		// array order. A count past the table keeps the last set, as MissionHandler does.
		MissionHandler.Instance._TotalCompletedMissionCount = Mathf.Min(PlayerPrefs.GetInt("TotalMissionSetCompleted"), MissionHandler.Instance._Mission.Length - 1);

		// Marks every pack in the fully finished sets. Example: a stored count of 2 with five
		// mission sets gives a count of 2, so sets 0 and 1 are marked complete. A stored count of
		// 9 with five sets is capped at 4, so sets 0 to 3 are marked complete.
		for (int i = 0; i < MissionHandler.Instance._TotalCompletedMissionCount; i++)
		{

			for (int j = 0; j < 3; j++)
			{
				MissionHandler.Instance._Mission[i]._MissionPack[j]._Completed = true;
			}
			
		}
		// For each of the three packs in the current set (the one at index
		// _TotalCompletedMissionCount), the indexed key is copied into PlayerPrefs, and a value of
		// exactly 1 marks that pack complete; any other value leaves the false set by the clearing
		// loop. Example: keys 1, 0, 1 on set 2 complete packs 0 and 2 only.
		for (int i = 0; i < 3; i++)
		{
			PlayerPrefs.SetInt("CurrentFirstMission" + i, CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission" + i));
			if( PlayerPrefs.GetInt("CurrentFirstMission" + i) == 1)
			{
				MissionHandler.Instance._Mission[MissionHandler.Instance._TotalCompletedMissionCount]._MissionPack[i]._Completed = true;


			}
		
		}

		
		// The restored best score is sent out as a string through ExternalInterfaceHandler; its
		// reply goes to SignInCallBack.
		DataHandler.BestScore = PlayerPrefs.GetInt("Best");
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, DataHandler.BestScore.ToString(), SignInCallBack);
		Debug.Log("Data Store Value :" + CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission0"));
		Debug.Log("Data Store Value :" + CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission1"));
		Debug.Log("Data Store Value :" + CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission2"));
		// Publishes "Best" read straight from the store, which is the same number just saved to
		// PlayerPrefs.
		CFBHelper.Instance.PublishScore(CPlayFabHelper.Instance._UserData.GetIntForKey("Best"));




	}
	
/// <summary>
/// Receives the reply to the Send_Score request; the request type, data and status are all ignored.
/// </summary>
private void SignInCallBack(eEXTERNAL_REQ_TYPE pReqType, string pData, string pStatus)
	{
		
	}


	/// <summary>
	/// Overwrites the stored values with the device's PlayerPrefs values, with no login check, then
	/// publishes the best score and requests a server sync. The unindexed "CurrentFirstMission" key
	/// read during restore is not written here.
	/// </summary>
	public void ResetEmailIdDataFromDevice()
	{
	
		CPlayFabHelper.Instance._UserData.SetIntForKey("Best", PlayerPrefs.GetInt("Best"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("FaceBookLogin", PlayerPrefs.GetInt("FaceBookLogin"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("PreScore", PlayerPrefs.GetInt("PreScore"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalGameScore", PlayerPrefs.GetInt("TotalGameScore"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalRunScoredAll", PlayerPrefs.GetInt("TotalRunScoredAll"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalBallCount", PlayerPrefs.GetInt("TotalBallCount"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalBallFacedAll", PlayerPrefs.GetInt("TotalBallFacedAll"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalSixCount", PlayerPrefs.GetInt("TotalSixCount"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalSixHittedAll", PlayerPrefs.GetInt("TotalSixHittedAll"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalFourCount", PlayerPrefs.GetInt("TotalFourCount"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalFourHittedAll", PlayerPrefs.GetInt("TotalFourHittedAll"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalMatchCount", PlayerPrefs.GetInt("TotalMatchCount"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("HalfCentury", PlayerPrefs.GetInt("HalfCentury"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("Century", PlayerPrefs.GetInt("Century"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalOneRuns", PlayerPrefs.GetInt("TotalOneRuns"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalOneRunsOverAll", PlayerPrefs.GetInt("TotalOneRunsOverAll"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalTwoRuns", PlayerPrefs.GetInt("TotalTwoRuns"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalTwoRunsOverAll", PlayerPrefs.GetInt("TotalTwoRunsOverAll"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalThreeRuns", PlayerPrefs.GetInt("TotalThreeRuns"));
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalThreeRunsOverAll", PlayerPrefs.GetInt("TotalThreeRunsOverAll"));
		// Uploads the per-pack flags of the current mission set under the keys
		// "CurrentFirstMission0" to "CurrentFirstMission2" and logs each value read back from the
		// store.
		for (int i = 0; i < 3; i++)
		{
			CPlayFabHelper.Instance._UserData.SetIntForKey("CurrentFirstMission" + i, PlayerPrefs.GetInt("CurrentFirstMission" + i));
			Debug.Log(CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission" + i));


		}
		// The completed-set count is written after the pack flags, and the sync at the end sends
		// all of the staged keys together.
		CPlayFabHelper.Instance._UserData.SetIntForKey("TotalMissionSetCompleted", PlayerPrefs.GetInt("TotalMissionSetCompleted"));
		CFBHelper.Instance.PublishScore(PlayerPrefs.GetInt("Best"));
		SendDatatoServer();
	}

	/// <summary>
	/// Performs the same upload as ResetEmailIdDataFromDevice, but only when CFBHelper reports a
	/// Facebook login; otherwise the method does nothing at all, and neither the store nor the
	/// server is touched.
	/// </summary>
	public void SetMaxScore()
	{
		if (CFBHelper.Instance.IsFBLoggedIn)
		{
			

			CPlayFabHelper.Instance._UserData.SetIntForKey("Best", PlayerPrefs.GetInt("Best"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("FaceBookLogin", PlayerPrefs.GetInt("FaceBookLogin"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("PreScore", PlayerPrefs.GetInt("PreScore"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalGameScore", PlayerPrefs.GetInt("TotalGameScore"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalRunScoredAll", PlayerPrefs.GetInt("TotalRunScoredAll"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalBallCount", PlayerPrefs.GetInt("TotalBallCount"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalBallFacedAll", PlayerPrefs.GetInt("TotalBallFacedAll"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalSixCount", PlayerPrefs.GetInt("TotalSixCount"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalSixHittedAll", PlayerPrefs.GetInt("TotalSixHittedAll"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalFourCount", PlayerPrefs.GetInt("TotalFourCount"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalFourHittedAll", PlayerPrefs.GetInt("TotalFourHittedAll"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalMatchCount", PlayerPrefs.GetInt("TotalMatchCount"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("HalfCentury", PlayerPrefs.GetInt("HalfCentury"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("Century", PlayerPrefs.GetInt("Century"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalOneRuns", PlayerPrefs.GetInt("TotalOneRuns"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalOneRunsOverAll", PlayerPrefs.GetInt("TotalOneRunsOverAll"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalTwoRuns", PlayerPrefs.GetInt("TotalTwoRuns"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalTwoRunsOverAll", PlayerPrefs.GetInt("TotalTwoRunsOverAll"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalThreeRuns", PlayerPrefs.GetInt("TotalThreeRuns"));
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalThreeRunsOverAll", PlayerPrefs.GetInt("TotalThreeRunsOverAll"));
			// The same three indexed mission keys as the restore loop, so a later
			// RestoreValueFromId rebuilds the current set's pack flags from these values.
			for (int i = 0; i < 3; i++)
			{
				CPlayFabHelper.Instance._UserData.SetIntForKey("CurrentFirstMission" + i, PlayerPrefs.GetInt("CurrentFirstMission" + i));
				Debug.Log(PlayerPrefs.GetInt("CurrentFirstMission" + i));


			}
			// Logs the local pack flags and then the store's copies, so the two sets of values can
			// be compared after the upload above.
			Debug.Log("Data Store Value :" + PlayerPrefs.GetInt("CurrentFirstMission0"));
			Debug.Log("Data Store Value :" + PlayerPrefs.GetInt("CurrentFirstMission1"));
			Debug.Log("Data Store Value :" + PlayerPrefs.GetInt("CurrentFirstMission2"));

			Debug.Log("Data Store Value :" + CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission0"));
			Debug.Log("Data Store Value :" + CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission1"));
			Debug.Log("Data Store Value :" + CPlayFabHelper.Instance._UserData.GetIntForKey("CurrentFirstMission2"));
			// As in ResetEmailIdDataFromDevice, the set count is staged, the best score is
			// published, and only then is the server sync requested.
			CPlayFabHelper.Instance._UserData.SetIntForKey("TotalMissionSetCompleted", PlayerPrefs.GetInt("TotalMissionSetCompleted"));
			CFBHelper.Instance.PublishScore(PlayerPrefs.GetInt("Best"));
			SendDatatoServer();

		}
	}

}
