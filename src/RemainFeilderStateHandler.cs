/*
 * Briefly widens a fielder and knocks the ball straight up when the ball hits it. The x scale
 * recorded in Start is doubled on x and z, then restored after two seconds. The restore clears the
 * flag that blocks overlapping hits.
 */
using UnityEngine;

public class RemainFeilderStateHandler : MonoBehaviour
{
    float mfScale;
    Transform mf_Transform;
    bool bScalingEffect = false;

	// Use this for initialization
	void Start ()
    {
        mf_Transform = transform;
        mfScale = mf_Transform.localScale.x;
    }
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    void OnCollisionEnter(Collision Other)
    {
        if(Other.collider.name == "Ball" && !bScalingEffect)
        {
            BallFielderStats();
            if (GameHandler.instance._iBallCount != 0) {
                // Replaces the whole velocity, which drops any horizontal motion. The upward speed
                // is 2 while the ball count is non-zero and 30 when it is zero.
                Other.rigidbody.velocity = new Vector3(0, 2, 0);

            } else {
                Other.rigidbody.velocity = new Vector3(0, 30, 0);
            }
			Invoke ("GameNormalStates", 2f);
            bScalingEffect = true;
        }
    }
	void GameNormalStates()
	{
		// Both x and z go back to the x scale captured in Start.
		mf_Transform.localScale = new Vector3 (mfScale, mf_Transform.localScale.y, mfScale);
        bScalingEffect = false;
    }
	void BallFielderStats()
	{
		mf_Transform.localScale = new Vector3 (mfScale * 2, mf_Transform.localScale.y, mfScale * 2);
    }
}
