using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour {
    

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // With no main camera the frame is skipped.
        if(Camera.main == null)
        {
            return;
        }

        // Keeping the object's own height turns it only around the vertical axis.
        transform.LookAt(new Vector3(Camera.main.transform.position.x,transform.position.y,Camera.main.transform.position.z));
    }
}
