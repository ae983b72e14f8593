/*
 * Holds game-wide values as statics: tuning forces and flags kept in memory, and a few properties
 * that read and write PlayerPrefs keys directly instead of holding values in fields.
 */
using UnityEngine;

public class DataHandler {

	public static int _INumberOfFours;

	public bool _bFirstTimePlay;
	
	public static int _iBallSpeed;
	
	public static string PlayerName;
	
	public static int _CurrentScore;

		public static string _PlayerName;

	private static bool test;
	
	// Use this for initialization

	public static void InitailSettings()
	{
	 
		
		// Overwrites both stored status values with 0 on every call, whatever they held before.
		PlayerPrefs.SetInt("FbStatus", 0);
		
		PlayerPrefs.SetInt("GooglePlayStatus", 0);
		

	}
	
	public static int BestScore
	{
		get
		{
			// PlayerPrefs.GetInt returns 0 when the key is absent, so a fresh install reports a
			// best score of 0.
			return PlayerPrefs.GetInt("Best");
		}
		
		set
		{
			PlayerPrefs.SetInt("Best", value);
		}
	}
	
	public static string CurrentPlayerName
	{
		
		get
		{
			return PlayerPrefs.GetString("PlayerName");
		}
		
		set
		{
			PlayerPrefs.SetString("PlayerName", value);
		}
	}
	
	public static bool _FirstTime;
	
	public static int FaceBookLogin
	{
		get
		{
			return PlayerPrefs.GetInt("FaceBookLogin");
		}
		
		set
		{
			PlayerPrefs.SetInt("FaceBookLogin",value);
		}
	}
	
	public static int PrevScore
	{
		get
		{
			// Stored under the key PreScore, not PrevScore, so any other reader must use that
			// exact key.
			return PlayerPrefs.GetInt("PreScore");
		}
		
		set
		{
			PlayerPrefs.SetInt ("PreScore",value);
		}
	}
	
	public static float _fForceforSixShot = 6f;
	
	public static float _fForceForFourShot = 5f;
	
	public static float _fForceForNormalShots = 3f;
	
	public static float _fForceForDefense = 0.1f;
	
	public static bool _Login = true;
}
