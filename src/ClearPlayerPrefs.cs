using UnityEngine;

[ExecuteInEditMode]
public class ClearPlayerPrefs : MonoBehaviour
{
	public bool _Clear;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Also runs in edit mode, so ticking _Clear deletes every PlayerPrefs key once and then
		// unticks it.
		if (_Clear) 
		{
			PlayerPrefs.DeleteAll();
			_Clear = false;
		}
		
	}
}
