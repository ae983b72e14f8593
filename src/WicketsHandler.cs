using UnityEngine;

/// <summary>
/// Holds the material the stumps glow on, shared by GlowEffect.
/// </summary>
public class WicketsHandler : MonoBehaviour {
	
	public Material _Glow;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		
	}
}
