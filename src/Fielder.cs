/*
 * Moves a fielder over the ground toward `_HitPoint` at `_Speed` units per second, faces it left
 * or right while moving, and stops within 0.1. It keeps its collider transforms attached by
 * re-placing them each frame at the offsets and angles captured in Init; when
 * `_UpdateFeilderValue` is set, Init re-captures them instead. ResetFielder puts a fielder that is
 * still moving back at its stored home.
 */
using UnityEngine;

public class Fielder : MonoBehaviour
{
    public bool _Animation;
    public bool _BallDummyMovement;


    public int _FieldValue = 1;
    private Transform mt_Transform;
    public float _Speed;
    public Vector3 _HitPoint;
    /// <summary>
    /// Home position, captured by Init and BeforeAnimationSetFielderAngle and restored by
    /// ResetFielder.
    /// </summary>
    private Vector3 mv_FielderPosition;
    private Vector3 mv_FielderRotation;

    public Transform _Wicket;
    public Vector3 _BallPosition;
    public Vector3 _HitPosition;

    public bool _GotDirection;

    /// <summary>
    /// `_Angle` and `_Direction` must be at least as long as `_Collider`, since Init fills them by
    /// the same index.
    /// </summary>
    public Transform[] _Collider;

    public Vector3[] _Angle;
    public Vector3[] _Direction;

    public bool _UpdateFeilderValue;

    private void Awake()
    {
        Init();
    }

    void Update()
    {
        // The target keeps the fielder's own height, so only x and z are chased.
        Vector3 lv_TargetPosition = new Vector3(_HitPoint.x, mt_Transform.position.y, _HitPoint.z);
        
        mt_Transform.position = Vector3.MoveTowards(mt_Transform.position, lv_TargetPosition, _Speed * Time.deltaTime);

        // Once within 0.1 the speed is zeroed, which also ends the turning below; the idle
        // crossfade targets `_HorseDetails` entries 2 and 3 whichever fielder arrived.
        if(Vector3.Distance(lv_TargetPosition, mt_Transform.position) < .1f)
        {
            _Speed = 0;
            if(_Speed == 0)
            {

               
                FielderAnimationHandler.m_Instance._HorseDetails[
                    2]._HorseAnimation.CrossFade("Idle for Fielding");
                FielderAnimationHandler.m_Instance._HorseDetails[3]._HorseAnimation.CrossFade("Idle for Fielding");
            }
        }
       
        if(_Speed != 0)
        {
            if (lv_TargetPosition.x < mt_Transform.position.x)
            {
                // Yaw 210 when the target lies at smaller x, 180 at larger x; equal x keeps the
                // current facing.
                mt_Transform.eulerAngles = new Vector3(0, 210f, 0);
            }
            else if (lv_TargetPosition.x > mt_Transform.position.x)
            {
                mt_Transform.eulerAngles = new Vector3(0, 180f, 0);
            }
        }





       // When the flag is set, the current collider layout becomes the new reference each frame
       // instead of being forced back.
       if (!_UpdateFeilderValue)
       {


            PositionUpdate();
      }
      else
      {
            Init();
      }

    }

    public void ResetFielder()
    {
        // Only a fielder still moving is sent home; one that has arrived stays where it stopped.
        if(_Speed != 0)
        {
            mt_Transform.position = mv_FielderPosition;
         
           
            _Speed = 0;
        }

        _GotDirection = false;
     
       
    }

    public void Init()
    {
        mt_Transform = transform;

        mv_FielderPosition = mt_Transform.position;
        mv_FielderRotation = mt_Transform.eulerAngles;
        
        for (int i = 0; i < _Collider.Length; i++)
        {
            _Angle[i] = _Collider[i].transform.eulerAngles;
            // A world-space offset that PositionUpdate adds back, so the colliders follow the
            // fielder's movement but not its rotation.
            _Direction[i] = _Collider[i].transform.position - mt_Transform.position;
        }
    }

    public void PositionUpdate()
    {
        for (int i = 0; i < _Collider.Length; i++)
        {
            _Collider[i].transform.eulerAngles = _Angle[i];
            _Collider[i].transform.position = _Direction[i] + mt_Transform.position;

        }
    }

    /// <summary>
    /// Saves the current place as home and restores the yaw captured in Init before a dive or stop
    /// plays.
    /// </summary>
    public void BeforeAnimationSetFielderAngle()
    {
        mv_FielderPosition = mt_Transform.position;
        mt_Transform.eulerAngles = mv_FielderRotation;
    }
}
