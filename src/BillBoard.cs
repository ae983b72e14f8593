using UnityEngine;

public class BillBoard : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the camera rotation instead of facing its position, so all billboards stay
        // parallel to the view.
        transform.rotation = Camera.main.transform.rotation;
    }
}
