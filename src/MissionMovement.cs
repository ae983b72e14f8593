/*
 * Slides the object toward mt_EnableReference when _eDirection is Down or toward
 * mt_DisableReference when Up, at 4 units per second, and snaps it to the disable point whenever
 * the component is disabled.
 */
using UnityEngine;

public class MissionMovement : MonoBehaviour
{
    public enum eDirection { Down,Up};

    Transform mt_Transform;
    [SerializeField]
    Transform mt_EnableReference;
    [SerializeField]
    Transform mt_DisableReference;
    float _Speed;
    public eDirection _eDirection;
    // Use this for initialization
    void Start()
    {
        mt_Transform = transform;
        _Speed = 4;
    }

    // Update is called once per frame
    void Update()
    {
        switch (_eDirection)
        {
            case eDirection.Down:
                mt_Transform.position = Vector3.MoveTowards(mt_Transform.position, mt_EnableReference.position, _Speed * Time.deltaTime);
                break;
            case eDirection.Up:
                mt_Transform.position = Vector3.MoveTowards(mt_Transform.position, mt_DisableReference.position, _Speed * Time.deltaTime);
                break;
        }
    }
   void OnEnable()
    {
    }
    void OnDisable()
    {
        // This snap means every re-enable starts the slide from the disable point.
        transform.position = mt_DisableReference.position;
    }
}
