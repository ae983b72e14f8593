using UnityEngine;

public enum eFielderAction
{
    None,
    PickUp,
    Throw
};

public class FielderStatsManager : MonoBehaviour
{
    public eFielderAction _eFielderAction = eFielderAction.None;

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnCollisionEnter(Collision Other)
    {
        // Matches by object name, so the ball must be named exactly "Ball".
        if (Other.collider.name == "Ball")
        {
            // Each ball contact schedules another call, so several hits within 5 seconds log
            // several times.
            Invoke("GameOver", 5.0f);
        }
    }

    void GameOver()
    {
        Debug.Log("Out");
    }
}
