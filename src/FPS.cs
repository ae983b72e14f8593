using UnityEngine;

public class FPS : MonoBehaviour 
{
	public int _NeededFPS = 50;

	private float lastInterval; // Last interval end time
	private int frames = 0; // Frames over current interval
	public float fps; // Current FPS
	public float _Size = 1f;
	Camera camera;
	private float updateInterval = 0.5f;

	void Start()
	{
		// Asks for 50 frames per second by default; platforms may cap or ignore this.
		Application.targetFrameRate = _NeededFPS;
		// Real time is used so the measured interval is not affected by timeScale.
		lastInterval = Time.realtimeSinceStartup;
		camera = Camera.main;
	}
}
