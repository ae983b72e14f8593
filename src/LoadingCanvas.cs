using UnityEngine;
using UnityEngine.UI;
using AdsSystem;
public class LoadingCanvas : GUIItemsManager {

	// Use this for initialization
	void Start ()
	{
		// Resets time scale in case the previous scene left it paused at 0.
		Time.timeScale = 1.0f;
		// Loads the scene at build index 1 straight away.
		Application.LoadLevel(1);

	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
