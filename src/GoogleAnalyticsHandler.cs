/*
 * Sends each screen view and game event to Platform.Analytics as a kind ("screen" or "event") and
 * a name, and for completed mission sets and ball scores a number as text. Callers reach it
 * through mInstance.
 */
using UnityEngine;

/// <summary>
/// Reports screens and events to the analytics service (Platform.Analytics).
/// </summary>
public class GoogleAnalyticsHandler : MonoBehaviour
{
	/// <summary>
	/// Set by the latest copy to run Awake, which then takes every report.
	/// </summary>
	public static GoogleAnalyticsHandler mInstance;

	void Awake()
	{
		mInstance = this;
		// Kept over scene loads, so each later scene reports through this same object.
		DontDestroyOnLoad(gameObject);
	}

	public void MainPageScreenNative()
	{
		Platform.Analytics.Report("screen", "MainPage");
	}

	public void MissionScreenNative()
	{
		Platform.Analytics.Report("screen", "Missions");
	}

	public void PlayerStatsScreenNative()
	{
		Platform.Analytics.Report("screen", "PlayerStats");
	}

	public void GamePlayPlaySession()
	{
		Platform.Analytics.Report("event", "GamePlayPlay");
	}

	public void OnPauseeExitSession()
	{
		Platform.Analytics.Report("event", "PauseExit");
	}

	public void OnGameOverExitSession()
	{
		Platform.Analytics.Report("event", "GameOverExit");
	}

	public void OnGameOverRestartSession()
	{
		Platform.Analytics.Report("event", "GameOverRestart");
	}

	public void GameOverInvite()
	{
		Platform.Analytics.Report("event", "GameOverInvite");
	}

	public void HomePageInvite()
	{
		Platform.Analytics.Report("event", "HomePageInvite");
	}

	public void PlayerStatsShare()
	{
		Platform.Analytics.Report("event", "PlayerStatsShare");
	}

	public void MissionUpdate(int pCompletedSets)
	{
		// The count goes as text in Report's third argument: 3 completed sets sends "3".
		Platform.Analytics.Report("event", "MissionSetsCompleted", pCompletedSets.ToString());
	}

	public void ScoreUpdate(int pScore)
	{
		Platform.Analytics.Report("event", "BallScore", pScore.ToString());
	}
}
