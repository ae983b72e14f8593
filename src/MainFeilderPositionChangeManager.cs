/*
 * At start, moves each named fielder onto its reference transform, records that as its previous
 * position, then clears the fielders' update flag after 0.1 seconds.
 */
using UnityEngine;

public class MainFeilderPositionChangeManager : MonoBehaviour
{
	public Transform[] _MainFeilder;
	public Transform[] _MainReferenceFeilder;
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < _MainFeilder.Length; i++) 
		{
			// Finds fielders by name ("Feilder1", "Feilder2" and so on); a missing object throws
			// at .transform.
			_MainFeilder [i] = GameObject.Find ("Feilder" + (i+1)).transform;
			_MainFeilder [i].GetComponent<Fielder> ()._UpdateFeilderValue = true;
			_MainFeilder [i].GetComponent<Fielder> ().Init ();
			_MainFeilder [i].position = _MainReferenceFeilder [i].position;
			_MainFeilder [i].eulerAngles = _MainReferenceFeilder [i].eulerAngles;
			// The fielder and the animation-details entry share index i, so that list needs at
			// least as many entries.
			FielderAnimationHandler.m_Instance._HorseDetails [i]._PrePosition = _MainFeilder [i].position;
			Invoke ("UpdateValue", 0.1f);
		}
	}
	/// <summary>
	/// Runs 0.1 s later and turns the update flag off on every fielder set during Start.
	/// </summary>
	void UpdateValue()
    {
		for (int i = 0; i < _MainFeilder.Length; i++) 
		{
			_MainFeilder [i].GetComponent<Fielder> ()._UpdateFeilderValue = false;
		}
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
