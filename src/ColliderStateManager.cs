/*
 * A trigger zone around a fielder picks the fielder's reaction when the ball enters: left dive,
 * right dive, front stop or top catch, by `_eState`. Each frame it then pulls the ball toward the
 * active fielder's palm and parents it there once close. OnTriggerEnter makes this fielder the
 * active one through `FielderAnimationHandler.AssignValue`, records the ball and a
 * speed-to-distance ratio, and schedules Reset two seconds later. Reset settles the outcome from
 * whether the ball pitched on the ground and whether it reached the hand. `_Fielder._Animation` is
 * the busy flag shared by these steps.
 */
using UnityEngine;

public class ColliderStateManager : MonoBehaviour
{

    public enum eState
    {
        Left,
        Right,
        Front,
        Top,
    }

    /// <summary>
    /// Set per trigger object in the scene; OnTriggerEnter and both passes of Update switch on it,
    /// so one component serves one zone of a fielder.
    /// </summary>
    public eState _eState;

    /// <summary>
    /// The ball recorded by the last trigger; while null, Update does nothing, and the Top case
    /// clears it right after destroying the ball.
    /// </summary>
    public Transform m_BallGenereted;
    /// <summary>
    /// Zero-based index into `FielderAnimationHandler._HorseDetails`, passed to AssignValue, unlike
    /// the one-based numbers that handler's Reset and WalkAnimation take.
    /// </summary>
    public int _PlayerValue;

    [SerializeField]
    private float mf_BallDummySpeedNow;

    /// <summary>
    /// Set by Update when the ball is parented to the palm; Reset returns early while it is false
    /// and clears it after settling.
    /// </summary>
    private bool mb_InHand;

    /// <summary>
    /// mf_Ratio is ball speed over distance to the fielder; speed 8 at distance 5 gives 1.6, past
    /// the 0.8 dive threshold, while speed 3 at distance 5 gives 0.6, too slow to dive.
    /// </summary>
    private float mf_BallVelocityMagnitude, mf_BallDistance, mf_Ratio;

    private float mf_DummySpeed = 50f;

    [SerializeField]
    private float mf_BallDummySpeedDive = 6f;
    [SerializeField]
    private float mf_BallDummySpeedFront = 20f;
    [SerializeField]
    private float mf_BallDummySpeedcatch = 30;
    /// <summary>
    /// Base catch radius; other tests use three times, half or a sixth of it, so with the default 2
    /// the radii are 6, 2, 1 and about 0.33.
    /// </summary>
    [SerializeField]
    private float mf_MaxvalueToSetBallPositionToHand = 2f;

    public Fielder _Fielder;
    
    /// <summary>
    /// Step length per frame for MoveTowards, in world units and not scaled by deltaTime; Update
    /// overwrites it each frame before use.
    /// </summary>
    [SerializeField]
    private float _Speed = 50f;
    /// <summary>
    /// A copy of the ball's `_IsBallPitchedOnGround` taken at trigger time, so Reset can still read
    /// it later; the Front case with a zero ball count leaves the previous value.
    /// </summary>
    bool mb_BallType;
    
    public Transform _DummyBallEffect;
    // Use this for initialization
    void Start()
    {
      
    }

    private void OnTriggerEnter(Collider Other)
    {
        // mb_BallType is compared with this below, so `mb_BallType == IsBallGrounded` just means
        // the ball pitched on the ground.
        bool IsBallGrounded = true;
        #region Invoked Code
        GameOverCaught();
        // Stops the run toward the hit point, which `Fielder.Update` drives from `_Speed`.
        _Fielder._Speed = 0;

       
        // Points the shared handler's `_Feilder`, `_Palm` and side references at this fielder
        // before any animation call below uses them; this runs even when the fielder is already
        // busy.
        FielderAnimationHandler.m_Instance.AssignValue(_PlayerValue);
        #endregion

        #region Run Code
        // The busy flag keeps a second trigger from restarting the reaction until Reset clears it.
        if (!_Fielder._Animation)
        {
            Debug.Log("Collision");
            _Fielder._Animation = true;
            m_BallGenereted = Other.transform;

            switch (_eState)
            {
                case eState.Left:

                    mf_BallVelocityMagnitude = m_BallGenereted.gameObject.GetComponent<Rigidbody>().velocity.magnitude;

                    // Distance is measured to the parent object, not to this trigger.
                    mf_BallDistance = Vector3.Distance(m_BallGenereted.position, transform.parent.position);
                    mf_Ratio = mf_BallVelocityMagnitude / mf_BallDistance;
                    if (mf_Ratio > .8f)
                    {
                        // Below 0.8 no dive plays, yet the busy flag stays set and Update still
                        // tracks the ball.
                        FielderAnimationHandler.m_Instance.LeftDriveAnimation(Other.transform.position);
                    }
                    Debug.Log("mf_Ratio " + mf_Ratio);
                    mf_DummySpeed = mf_BallDummySpeedDive;

                    mb_BallType = m_BallGenereted.gameObject.GetComponent<BallHandler>()._CurrentBallStats._IsBallPitchedOnGround;
                    break;
                case eState.Right:

                    mf_BallVelocityMagnitude = m_BallGenereted.gameObject.GetComponent<Rigidbody>().velocity.magnitude;

                    mf_BallDistance = Vector3.Distance(m_BallGenereted.position, transform.parent.position);
                    mf_Ratio = mf_BallVelocityMagnitude / mf_BallDistance;
                    if (mf_Ratio > .8f)
                    {
                        FielderAnimationHandler.m_Instance.RightDriveAnimation(Other.transform.position);
                    }

                    Debug.Log("mf_Ratio " + mf_Ratio);
                    mf_DummySpeed = mf_BallDummySpeedDive;

                    mb_BallType = m_BallGenereted.gameObject.GetComponent<BallHandler>()._CurrentBallStats._IsBallPitchedOnGround;

                    break;
                case eState.Front:
                    // With a zero ball count, Front records the ball but sets nothing else here,
                    // and Update's Front branch does nothing either.
                    if (GameHandler.instance._iBallCount != 0)
                    {
                        mf_BallVelocityMagnitude = m_BallGenereted.gameObject.GetComponent<Rigidbody>().velocity.magnitude;

                        mf_BallDistance = Vector3.Distance(m_BallGenereted.position, transform.parent.position);
                        mf_Ratio = mf_BallVelocityMagnitude / mf_BallDistance;
                        // Front uses the lower threshold 0.45; speed 3 at distance 5 gives 0.6,
                        // which stops the ball here but would not dive on a side.
                        if(mf_Ratio > .45f)
                        {
                            FielderAnimationHandler.m_Instance.BallStopAnimation();
                        }

                        mf_DummySpeed = mf_BallDummySpeedFront;

                        mb_BallType = m_BallGenereted.gameObject.GetComponent<BallHandler>()._CurrentBallStats._IsBallPitchedOnGround;
                    }

                    break;
                // The catch zone settles the result at once instead of waiting for Reset.
                case eState.Top:
                    FielderAnimationHandler.m_Instance.CatchAnimation1();
                    mf_DummySpeed = mf_BallDummySpeedcatch;
                    mb_BallType = m_BallGenereted.gameObject.GetComponent<BallHandler>()._CurrentBallStats._IsBallPitchedOnGround;
                    m_BallGenereted.gameObject.GetComponent<BallHandler>()._BallState = eBallState.Bowled;

                    // A ball that did not pitch is a catch: teammates celebrate and the game moves
                    // to GameOver inside AnotherFielderAnimationForCatch, then the catcher
                    // celebrates 0.7 seconds later.
                    if (!mb_BallType)
                    {
                        #region Invoked Code
                        // The parent's name picks the teammate index 0 or 1 that sits out the
                        // celebration; any other name skips the call.
                        if (transform.parent.name == "Feilder1")
                        {
                            FielderAnimationHandler.m_Instance.AnotherFielderAnimationForCatch(0);
                        }
                        else if (transform.parent.name == "Feilder2")
                        {
                            FielderAnimationHandler.m_Instance.AnotherFielderAnimationForCatch(1);
                        }

                        FielderAnimationHandler.m_Instance.Ready();
                        FielderAnimationHandler.m_Instance.Invoke("CelebrationAfterCatch", .7f);
                        #endregion
                    }
                    else if (mb_BallType == IsBallGrounded)
                    {

                        // ThrowBall runs on a later frame, after the reference is cleared at the
                        // end of this case, so it only plays the throw animation.
                        Invoke("ThrowBall", 0);

                        Debug.Log("Not Out, 2 Run Only");
                        FielderAnimationHandler.m_Instance.Ready();
                    }
                    Invoke("GuiHandler.instance.LoadReviveCanvas", 1.5f);
                    // The ball is destroyed in this frame; the reference is cleared so Update no
                    // longer puts it in hand and Reset does not settle it again.
                    Destroy(m_BallGenereted.gameObject);
                    m_BallGenereted = null;

                    break;
            }
        }

        #endregion
     
        // Scheduled on every trigger, including those the busy check ignores, so several Resets
        // can be pending at once.
        Invoke("Reset", 2f);
    }

    private void LoadReviveCanvas()
    {
        
    }

    private void GameOverCaught()
    {

    }


    /// <summary>
    /// Runs two seconds after a trigger. If the fielder is busy, it clears the flag and, only if
    /// the ball reached the palm, settles out or not-out. It then disables the ball's collider,
    /// zeroes the reference offsets and snaps the ball to the palm.
    /// </summary>
    void Reset()
    {
        bool IsBallGrounded = true;

        #region Run Code
        if (_Fielder._Animation)
        {
            _Fielder._Animation = false;

            // A ball that was never parented ends the reaction here; this return also skips the
            // collider, offset and position steps below.
            if (!mb_InHand)
            {
                return;
            }
            
            

            if (!mb_BallType)
            {

                #region Invoked Code
                // Unlike the Top case in OnTriggerEnter, an unmatched name falls back to Ready
                // here, and the celebration plays at once rather than after a delay.
                if (transform.parent.name == "Feilder1"  )
                {
                    FielderAnimationHandler.m_Instance.AnotherFielderAnimationForCatch(0);
                }
                else if (transform.parent.name == "Feilder2")
                {
                    FielderAnimationHandler.m_Instance.AnotherFielderAnimationForCatch(1);
                }
                else
                {
                    FielderAnimationHandler.m_Instance.Ready();
                }

                m_BallGenereted.gameObject.GetComponent<BallHandler>()._BallState = eBallState.Bowled;
                FielderAnimationHandler.m_Instance.CelebrationAfterCatch();
                #endregion
            }
            else if (mb_BallType == IsBallGrounded)
            {
              
                Invoke("ThrowBall", 0);

                Debug.Log("Not Out, 2 Run Only");
                FielderAnimationHandler.m_Instance.Ready();
            }

            // Cleared only after an outcome is settled, so the next ball starts as not in hand.
            mb_InHand = false;
        }
        #endregion

        if (m_BallGenereted != null)
        {
            // With its sphere collider disabled, the held ball fires no more trigger events.
            m_BallGenereted.gameObject.GetComponent<SphereCollider>().enabled = false;
        }

        // Half a second later DestroyBall disables the same collider again; the ball object itself
        // stays.
        Invoke("DestroyBall", .5f);
        // Clears the offsets that `ReferencePointScript.SetValue` computed for the last ball.
        gameObject.GetComponent<ReferencePointScript>().mf_zPosition = 0;
        gameObject.GetComponent<ReferencePointScript>().mf_xPosition = 0;

        if (m_BallGenereted != null)
        {
            m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;
        }
    }

   /// <summary>
   /// Plays the throw on the active fielder, which FielderAnimationHandler returns to idle 1.5
   /// seconds later, and moves the ball to the palm if it still exists.
   /// </summary>
   void ThrowBall()
    {

       

        FielderAnimationHandler.m_Instance.ThrowAnimation();

        if (m_BallGenereted != null)
        {
            m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        #region Invoked Code

        // There is nothing to track until a trigger records a ball, and again after the Top case
        // destroys it.
        if(m_BallGenereted == null)
        {
            return;
        }

        // First pass: every zone hands the ball to `ReferencePointScript.SetValue` and sets the
        // pull step; both branches of each pitched-on-ground test do the same, and the side and
        // front zones use 1 unit per frame.
        switch (_eState)
        {
            case eState.Left:
                

                if (m_BallGenereted.gameObject.GetComponent<BallHandler>()._CurrentBallStats._IsBallPitchedOnGround)
                {
                    gameObject.GetComponent<ReferencePointScript>().SetValue(m_BallGenereted);

                    _Speed = 1f;
                   
                }
                else
                {
                    gameObject.GetComponent<ReferencePointScript>().SetValue(m_BallGenereted);

                    _Speed = 1f;
                }

                break;
            case eState.Right:



                if (m_BallGenereted.gameObject.GetComponent<BallHandler>()._CurrentBallStats._IsBallPitchedOnGround)
                {
                    gameObject.GetComponent<ReferencePointScript>().SetValue(m_BallGenereted);
                    _Speed = 1f;
                    
                }
                else
                {
                    gameObject.GetComponent<ReferencePointScript>().SetValue(m_BallGenereted);
                    _Speed = 1f;
                }

                break;
            case eState.Front:
                if (GameHandler.instance._iBallCount != 0)
                {
                    if (m_BallGenereted.gameObject.GetComponent<BallHandler>()._CurrentBallStats._IsBallPitchedOnGround)
                    {
                        gameObject.GetComponent<ReferencePointScript>().SetValue(m_BallGenereted);
                        _Speed = 1f;
                       

                    }
                    else
                    {
                        gameObject.GetComponent<ReferencePointScript>().SetValue(m_BallGenereted);
                        _Speed = 1f;
                    }
                }

                break;
            case eState.Top:
                // The catch zone pins the ball to the palm each frame, so the distance test in the
                // second pass succeeds whenever the fielder is busy.
                m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;
               

                if (m_BallGenereted.gameObject.GetComponent<BallHandler>()._CurrentBallStats._IsBallPitchedOnGround)
                {
                    gameObject.GetComponent<ReferencePointScript>().SetValue(m_BallGenereted);
                    // SetValue already scales z by 0.005, so a z gap of 0.1 gives 0.1 × 0.005 ×
                    // 10000 = 5.
                    _Speed = gameObject.GetComponent<ReferencePointScript>().mf_zPosition * 10000;
                    
                }
                else
                {
                    gameObject.GetComponent<ReferencePointScript>().SetValue(m_BallGenereted);
                    _Speed = gameObject.GetComponent<ReferencePointScript>().mf_zPosition * 10000;
                }

                break;
        }

        #endregion

        #region Run Code

        // Second pass: snap the ball into the palm inside the catch radius, or else pull it toward
        // the palm when it is close and was fast enough.
        switch (_eState)
        {
            case eState.Left:
                // With a nonzero ball count the side zones snap within the full radius (2) and
                // pull within three times it (6); with a zero count they narrow to a sixth (about
                // 0.33) and a half (1).
                if (GameHandler.instance._iBallCount != 0)
                {
                    if (Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < mf_MaxvalueToSetBallPositionToHand && _Fielder._Animation)
                    {

                        // Parenting makes the ball follow the palm as the animation moves;
                        // mb_InHand then lets Reset settle the result.
                        m_BallGenereted.parent = FielderAnimationHandler.m_Instance._Palm;
                        m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;

                        mb_InHand = true;
                    }
                    else if (mf_Ratio > .8f && Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < 3 * mf_MaxvalueToSetBallPositionToHand)
                    {
                        // MoveTowards moves at most `_Speed` units without overshooting, so a ball
                        // 4 units away with a step of 1 ends 3 away this frame.
                        m_BallGenereted.position = Vector3.MoveTowards(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position, _Speed);
                    }
                }
                else
                {

                    if (Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < mf_MaxvalueToSetBallPositionToHand / 6 && _Fielder._Animation)
                    {

                        m_BallGenereted.parent = FielderAnimationHandler.m_Instance._Palm;
                        m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;

                        mb_InHand = true;
                    }
                    else if (mf_Ratio > .8f && Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < mf_MaxvalueToSetBallPositionToHand / 2)
                    {
                        m_BallGenereted.position = Vector3.MoveTowards(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position, _Speed);
                    }
                }
                break;
            case eState.Right:
                if (GameHandler.instance._iBallCount != 0)
                {
                    if (Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < mf_MaxvalueToSetBallPositionToHand && _Fielder._Animation)
                    {

                        m_BallGenereted.parent = FielderAnimationHandler.m_Instance._Palm;
                        m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;

                        mb_InHand = true;
                    }
                    else if (mf_Ratio > .8f && Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < 3 * mf_MaxvalueToSetBallPositionToHand)
                    {
                        m_BallGenereted.position = Vector3.MoveTowards(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position, _Speed);
                    }
                }
                else
                {
                    if (Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < mf_MaxvalueToSetBallPositionToHand / 6 && _Fielder._Animation)
                    {

                        m_BallGenereted.parent = FielderAnimationHandler.m_Instance._Palm;
                        m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;

                        mb_InHand = true;
                    }
                    else if (mf_Ratio > .8f && Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < mf_MaxvalueToSetBallPositionToHand / 2)
                    {
                        m_BallGenereted.position = Vector3.MoveTowards(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position, _Speed);
                    }
                }
                break;

            case eState.Front:
                // Front pulls only inside three radii (6) with a ratio above 0.45 and a nonzero
                // ball count; inside half a radius (1) it snaps if the fielder is busy, otherwise
                // it keeps pulling.
                if (mf_Ratio > .45f && Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < 3 * mf_MaxvalueToSetBallPositionToHand && GameHandler.instance._iBallCount != 0)
                {
                    if (Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < mf_MaxvalueToSetBallPositionToHand / 2 && _Fielder._Animation)
                    {
                        m_BallGenereted.parent = FielderAnimationHandler.m_Instance._Palm;
                        m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;

                        mb_InHand = true;
                    }
                    else
                    {
                        m_BallGenereted.position = Vector3.MoveTowards(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position, _Speed);
                    }
                }
                break;
            case eState.Top:
                // Top needs no pull step because the first pass already put the ball at the palm.
                if (Vector3.Distance(m_BallGenereted.position, FielderAnimationHandler.m_Instance._Palm.position) < mf_MaxvalueToSetBallPositionToHand && _Fielder._Animation)
                {

                    m_BallGenereted.parent = FielderAnimationHandler.m_Instance._Palm;
                    m_BallGenereted.position = FielderAnimationHandler.m_Instance._Palm.position;

                    mb_InHand = true;
                }
                    break;
        }

        #endregion
    }

    /// <summary>
    /// Spawns `_DummyBallEffect` at the palm, parents it so it moves with the hand, and hides the
    /// real ball's renderer.
    /// </summary>
    void BallPositionChange()
    {
        Transform _GoTemp = Instantiate(_DummyBallEffect, FielderAnimationHandler.m_Instance._Palm.position, Quaternion.identity);

        _GoTemp.parent = FielderAnimationHandler.m_Instance._Palm;
        m_BallGenereted.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Returns quietly when no ball is recorded, for example after the Top case cleared it.
    /// </summary>
    void DestroyBall()
    {
      if(m_BallGenereted == null)
        {
            return;
        }

        m_BallGenereted.gameObject.GetComponent<SphereCollider>().enabled = false;
    }

    /// <summary>
    /// Points the shared handler's `_Feilder` at the Animation on this object's root.
    /// </summary>
    void SetData()
    {
        FielderAnimationHandler.m_Instance._Feilder = transform.root.gameObject.GetComponent<Animation>();
    }
}
