using UnityEngine;

/// <summary>
/// Holds a MainMenuScript reference set in the Inspector; it has no logic of its own.
/// </summary>
public class PanelPositionManager : MonoBehaviour
{
	public MainMenuScript _MainMenuScript;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
