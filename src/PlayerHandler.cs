using UnityEngine;

/// <summary>
/// The batsman's controller on "RightHandBatsMan": feeds the mouse to InputEvents while controls
/// are on, turns the swipe angle into a shot and swings the bat through the hit zone.
/// </summary>
public class PlayerHandler : MonoBehaviour {

    public static PlayerHandler instance;

    public bool _ControlsPlay = true;
    public float mfSwipeAngle;

    // Pixels the mouse must move before a swipe ends; InputEvents takes 10 pixels or less as a tap.
    public int _SwipeThreshold = 40;

    // The "bat" trigger over the hit zone: on only while a swing lasts, so an unplayed ball passes.
    public Collider _BatCollider;
    public float _SwingTime = 0.3f;

    // The batsman's other colliders (BodyBatsMan), on for a delivery and off once the bat hits.
    public Collider[] _BatsManColliders = new Collider[0];

    InputEvents mInputEvents;
    PlayerAnimController mPlayerAnimController;
    bool mbCollidersActive;

    void Awake()
    {
        instance = this;
        mPlayerAnimController = GetComponent<PlayerAnimController>();
        _BatCollider.enabled = false;
    }

    public InputEvents GetInputEventRef
    {
        get
        {
            if (mInputEvents == null)
            {
                mInputEvents = new InputEvents();
                mInputEvents.AssignController(this, _SwipeThreshold);
            }
            return mInputEvents;
        }
    }

    void Update()
    {
        if (!_ControlsPlay)
            return;

        if (Input.GetMouseButtonDown(0))
            GetInputEventRef.MouseButtonDown(Input.mousePosition);
        else if (Input.GetMouseButton(0))
            GetInputEventRef.MouseButtonSwiping(Input.mousePosition);

        if (Input.GetMouseButtonUp(0))
            GetInputEventRef.MouseButtomUp(Input.mousePosition);
    }

    /// <summary>
    /// Swipe angle (degrees, counter-clockwise from a swipe to the right) to shot:
    ///   0 - 36    SquareDrive
    ///   36 - 72   OnDrive
    ///   72 - 108  StraightDrive
    ///   108 - 144 OffDrive
    ///   144 - 180 PullShot
    ///   over 180  (a downward swipe) Defense
    /// The shot sets the hit zone and the velocity correction; BallHandler reads the angle kept
    /// here for the ball's direction once the swung bat meets it.
    /// </summary>
    public void ActionAccordingToSwipe(float pAngle)
    {
        mfSwipeAngle = pAngle;

        if (pAngle <= 36f)
            mPlayerAnimController.PlayBatsmanAnimation(eBatsmanAnimType.SquareDrive);
        else if (pAngle <= 72f)
            mPlayerAnimController.PlayBatsmanAnimation(eBatsmanAnimType.OnDrive);
        else if (pAngle <= 108f)
            mPlayerAnimController.PlayBatsmanAnimation(eBatsmanAnimType.StraightDrive);
        else if (pAngle <= 144f)
            mPlayerAnimController.PlayBatsmanAnimation(eBatsmanAnimType.OffDrive);
        else if (pAngle <= 180f)
            mPlayerAnimController.PlayBatsmanAnimation(eBatsmanAnimType.PullShot);
        else
            mPlayerAnimController.PlayBatsmanAnimation(eBatsmanAnimType.Defense);

        // The swing: the bat is in the ball's way for _SwingTime, only while a delivery is live.
        _BatCollider.enabled = mbCollidersActive;
        CancelInvoke("EndSwing");
        Invoke("EndSwing", _SwingTime);
    }

    void EndSwing()
    {
        _BatCollider.enabled = false;
    }

    /// <summary>
    /// True when a ball is delivered, false once the bat has hit it.
    /// </summary>
    public void ColliderStates(bool pValue)
    {
        mbCollidersActive = pValue;
        for (int i = 0; i < _BatsManColliders.Length; i++)
        {
            _BatsManColliders[i].enabled = pValue;
        }
        if (!pValue)
            _BatCollider.enabled = false;
    }

    public void StartPlayingIdle()
    {
        GetComponent<PlayerAnimController>().ResetToReadyAnimation(0);
    }
}
