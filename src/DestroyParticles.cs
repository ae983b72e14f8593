using UnityEngine;

public class DestroyParticles : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds before the whole object is destroyed.
    /// </summary>
    [SerializeField] private float mf_TimeInterval = 2f;

	// Use this for initialization
	void Start () {
        // Invoke calls by method name, so renaming DestroyObject silently stops the removal.
        Invoke("DestroyObject", mf_TimeInterval);
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    void DestroyObject()
    {
        Destroy(gameObject);
    }
}
