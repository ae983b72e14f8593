/*
 * Swaps the material on _PlayerMaterials between Reverse and _Idle every _TimeInterval seconds
 * without end, because the two methods schedule each other through Invoke; with 0.5, a full cycle
 * takes one second.
 */
using UnityEngine;

public class CroudAnimation : MonoBehaviour
{
    public GameObject _PlayerMaterials;
    public Material _Idle;
    public Material Reverse;
    public float _TimeInterval = 0.5f;
    // Use this for initialization
    void Start()
    {
        Invoke("ChangeToReverseState", _TimeInterval);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void ChangeToReverseState()
    {
        _PlayerMaterials.GetComponent<Renderer>().material = Reverse;
        Invoke("ChangeToIdleState", _TimeInterval);
    }
    void ChangeToIdleState()
    {
        _PlayerMaterials.GetComponent<Renderer>().material = _Idle;
        Invoke("ChangeToReverseState", _TimeInterval);
    }
}
