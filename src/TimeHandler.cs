using UnityEngine;

public class TimeHandler : MonoBehaviour 
{
    public static TimeHandler Instance;

    public float     _TotalGameTime;
    public float     _AnimationHittedTime;

	// Use this for initialization
	void Start ()
    {
        // Set in Start, not Awake, so other scripts that read Instance before this Start runs get
        // null.
        Instance = this;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Counts scaled time, so it pauses when timeScale is 0 and never resets on its own.
        _TotalGameTime += Time.deltaTime;
	}
}
