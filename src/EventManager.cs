/*
 * Publishes game-state events: other components subscribe to the events on the static instance,
 * and each trigger method invokes its event only when it has at least one subscriber.
 */
using UnityEngine;


public class EventManager : MonoBehaviour
{
	public delegate void GameEvent();
	
	public static EventManager instance;

	public static bool _IsGameOver;
	
	public event GameEvent GameStart;
	public event GameEvent GamePause;
	public event GameEvent GameResume;
	public event GameEvent GameOver;
	public event GameEvent GameRestart;
	public event GameEvent GameBowlerChange;
	
	void Awake()
	{
		// Disabling the component only stops Unity callbacks such as Update; the events and
		// trigger methods still work.
		enabled = false;
		// Assigned in Awake so that components subscribing in their Start, as GlowEffect does,
		// find it already set.
		instance = this;
	}
	
	public void GameStartTrigger()
	{
		if(GameStart != null)
		GameStart();
	}
	
	public void GameOverTrigger()
	{
		if(GameOver != null)
		GameOver();
	}
	
	public void GameResumeTrigger()
	{
		if(GameResume != null)
		GameResume();
	}
	
	public void GamePauseTrigger()
	{
		if(GamePause != null)
		GamePause();
	}
	
	public void GameRestartTrigger()
	{
		if(GameRestart != null)
			GameRestart();
	}
	
	
	public void GameBowlerChangeTrigger()
	{
		if(GameBowlerChange != null)
			GameBowlerChange();
		
	}
}
