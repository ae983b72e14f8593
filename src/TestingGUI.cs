using UnityEngine;
using UnityEngine.UI;

public class TestingGUI : MonoBehaviour {

	public Vector3 _ScrollerPosition;
	Transform mt_Transform;
	bool b_SetPosition;
	// Use this for initialization
	void Start () {
		mt_Transform = transform;
		// Waits 0.1 s before reading the position, giving the UI layout a frame to settle first.
		Invoke("SetPosition", 0.1f);

	}
	void SetPosition()
	{
		// World-space position of the RectTransform, not anchoredPosition.
		_ScrollerPosition = mt_Transform.GetComponent<RectTransform>().position;
		b_SetPosition = true;
	}
	// Update is called once per frame
	void Update () {
		
	}
}
