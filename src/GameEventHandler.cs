using System.Collections.Generic;

/// <summary>
/// Passes each new game event to every registered handler, one handler per key.
/// </summary>
public class GameEventHandler
{
	public interface GameEventHandlerInterface
	{
		void OnEventReceived(eGameEvents pEvent);
	}

	private static GameEventHandler mInstance;
	public static GameEventHandler Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new GameEventHandler();
			}
			return mInstance;
		}
	}

	private Dictionary<string, GameEventHandlerInterface> mHandlers = new Dictionary<string, GameEventHandlerInterface>();

	/// <summary>
	/// A second handler under the same key replaces the first.
	/// </summary>
	public void RegisterForEvents(string pKey, GameEventHandlerInterface pHandler)
	{
		mHandlers[pKey] = pHandler;
	}

	public eGameEvents GameEvent
	{
		set
		{
			foreach (GameEventHandlerInterface lHandler in new List<GameEventHandlerInterface>(mHandlers.Values))
			{
				lHandler.OnEventReceived(value);
			}
		}
	}
}

public enum eGameEvents
{
	None,
	Batting,
	Bowling,
	Fielding,
	ControlSetting
}
