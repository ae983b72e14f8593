/*
 * Tutorial finish screen: on start it turns gameplay objects off through GameManager. Pressing
 * CONTINUE plays the click sound and opens the loading screen, the same call that LoadNextLevel
 * makes.
 */
using UnityEngine;

public class TutorialsFinishCanvas : GUIItemsManager {

	// Use this for initialization

	void Start()
	{
		BeginEntry (null);

		GameManager.mInstance.GamePlayActiveObject (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void LoadNextLevel()
	{
		GuiHandler.instance.LoadingScreen ();
	}


	public override void OnSelectedEvent (GUIItem pItem)
	{
		base.OnSelectedEvent (pItem);
		
		SoundHandler.instance.ButtonSound (1);
		switch (pItem.name)
		{
		case "CONTINUEButton":

			GuiHandler.instance.LoadingScreen();
			break;

		default:
			break;
		}
	}
}
