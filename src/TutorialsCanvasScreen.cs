using UnityEngine;

/// <summary>
/// First tutorial screen. Entering it starts play directly.
/// </summary>
public class TutorialsCanvasScreen : GUIItemsManager {

	void Start()
	{
		BeginEntry (null);

		BowlerEditor.mInstance.ChangeBowlerAnimation ();

		// The game state becomes Play before the start and restart events fire.
		GameManager.mInstance._eGameState = GameManager.eGameState.Play;
		EventManager.instance.GameStartTrigger ();
		EventManager.instance.GameRestartTrigger ();

		TestingEditorHandler.Instance.UpdateBowlerType ();


		// we have to disable all objects at game play state
		// this method disable all object at one run from game manager
		// controll all object by game manager class
		GameManager.mInstance.GamePlayActiveObject (true);

		// Loade GamePlay Screen immediately, loading video Loading screen wil be essync
		GuiHandler.instance.LoadGamePlayScreen();


		((BowlerHandler)(GameHandler.instance.GetBowlerRef.GetComponent<BowlerHandler> ())).PlayBowlingAnimation ();


		SoundHandler.instance.UpdateSound (SoundHandler.eBgSoundStates.GamePlay);

	}
		

	// Update is called once per frame
	void Update () {
	
	}

	public override void OnSelectedEvent (GUIItem pItem)
	{
		base.OnSelectedEvent (pItem);
		
		SoundHandler.instance.ButtonSound (1);
		switch (pItem.name)
		{
		// GameObject.Find only returns active objects. If HandMovementHandler is missing or
		// already inactive, the next line throws and the loading screen never loads.
		case "SkipButton":
			// hack : remove the hand movement object

			GameObject.Find("HandMovementHandler").SetActive(false);
			GuiHandler.instance.LoadingScreen();

			break;
		default:
			break;
		}
	}
}
