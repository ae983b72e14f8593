using UnityEngine;

public class TestingBallSpeed : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        // Sets only the spin; the rigidbody's max angular velocity limit still caps it.
        gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(10000, 0, 0);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
