/*
 * Turns pointer input into a batting swipe: a press starts it, and a drag past the threshold or a
 * release ends it. A long enough swipe becomes an angle, which is passed with the hit precision
 * from BatsManHitArea to PlayerHandler.ActionAccordingToSwipe. eSwipeState lets each press end at
 * most one swipe.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/* This Class is for Keyboard and Mouse button events */
public class InputEvents {

    Vector3 mMouseInPosition = new Vector3(0, 0, 0);
    Vector3 mMouseOutPosition = new Vector3(0, 0, 0);
    Vector3 mSwipeDelta = new Vector3(0, 0, 0);
    int mThresholdSwipe = 3;          // threshold Swipe value

    PlayerHandler sPlayerController;
    BallHandler sBallHandler;
    SwipeState eSwipeState;
    bool mbHandheld;

    BatsManHitArea sBatsManHitArea;
    public float ResultantPrecision;
    public PlayerAnimController _sPlayerAnimController;

    // Use this for initialization
    void Start() {

       if (SystemInfo.deviceType == DeviceType.Handheld)
            mbHandheld = true;
        else
            mbHandheld = false;
    }

    /// <summary>
    /// Must be called before any swipe ends, because the end-of-swipe code uses everything found
    /// here. The animation controller comes from the scene object named RightHandBatsMan.
    /// </summary>
    public void AssignController(PlayerHandler sPlayer, int swipeThreshold)
    {
        sPlayerController = sPlayer;
        sBatsManHitArea = sPlayerController.gameObject.GetComponent<BatsManHitArea>();
        mThresholdSwipe = swipeThreshold;
        _sPlayerAnimController = GameObject.Find("RightHandBatsMan").GetComponent<PlayerAnimController>();
    }

    public void AssignBallHandler(BallHandler sBall)
    {
        sBallHandler = sBall;
    }

	public void MouseButtonDown(Vector3 mMousePosition)
	{

        // Presses over UI start no swipe; handhelds test touch 0, desktops test the mouse.
        if (SystemInfo.deviceType == DeviceType.Handheld)
        {
            if (EventSystem.current.IsPointerOverGameObject(0))
                return;
        }
        else if(SystemInfo.deviceType == DeviceType.Desktop)
        {
            if (EventSystem.current.IsPointerOverGameObject())
                return;
        }


        if (eSwipeState == SwipeState.Swiping)
            return;

        eSwipeState = SwipeState.Swiping;
        mMouseInPosition = mMousePosition;
	}

    public void ActionOnSwipeHold(Vector3 mMousePosition)
    {

    }

	public void MouseButtonSwiping(Vector3 mMousePosition)
	{
        mSwipeDelta = mMousePosition - mMouseInPosition;
        // The swipe ends as soon as the drag reaches the threshold. The later real release returns
        // early because the state is no longer Swiping.
        if (mSwipeDelta.magnitude >= mThresholdSwipe)
        {
            MouseButtomUp(mMousePosition);
        }
	}
    public float _FSwipeAngle;

	public void MouseButtomUp(Vector3 mMousePosition)
	{
        // While controls are disabled the swipe ends without a shot.
        if (!_sPlayerAnimController.ActiveControls)
        {
            eSwipeState = SwipeState.None;
            return;
        }
        if (eSwipeState != SwipeState.Swiping)
            return;

        eSwipeState = SwipeState.Swiped;

        mMouseOutPosition = mMousePosition;
        mSwipeDelta = mMouseOutPosition - mMouseInPosition;
        // A shorter swipe still ends as Swiped, so with the default threshold of 3, a 5-unit drag
        // ends with no shot.
        if (mSwipeDelta.magnitude > 10)
        {
            Calculate_SwipeAngle(mMouseInPosition, mMouseOutPosition);
        }
	}
    Vector2 mV2SwipeDelta;

    /// <summary>
    /// Both branches rebuild the atan2 angle in degrees, counter-clockwise from screen right, then
    /// add 360 to negatives, giving a range of [0, 360). Deltas (-1, 1): atan gives -45, raised to
    /// 135. Deltas (-1, -1): 45, turned to -135, then 225. Deltas (1, -1): -45, then 315.
    /// </summary>
    void Calculate_SwipeAngle(Vector3 InitialPos, Vector3 FinalPos)
    {
        ResultantPrecision = 0;
       
        {
            mV2SwipeDelta.Set(FinalPos.x - InitialPos.x, FinalPos.y - InitialPos.y);

            if (Mathf.Atan2(mV2SwipeDelta.y, mV2SwipeDelta.x) * 180 / Mathf.PI > 0)
            {
                _FSwipeAngle = Mathf.Atan(mV2SwipeDelta.y / mV2SwipeDelta.x) * 180 / Mathf.PI;
                if(_FSwipeAngle<=0)
                _FSwipeAngle = 180 + _FSwipeAngle;
                Debug.Log(_FSwipeAngle);

                // Refreshes the stored offset so the precision describes the ball at the moment of
                // the swipe.
                sBatsManHitArea.OnHitBall();
                ResultantPrecision = sBatsManHitArea.ResultantPrecision;

                if (_FSwipeAngle < 0)
                    _FSwipeAngle += mfTotalAngle;
                sPlayerController.ActionAccordingToSwipe(_FSwipeAngle);
            }
            else
            {
                _FSwipeAngle = Mathf.Atan(mV2SwipeDelta.y / mV2SwipeDelta.x) * 180 / Mathf.PI;
                Debug.Log(_FSwipeAngle);
                if (_FSwipeAngle > 0)
                    _FSwipeAngle = -90f - (90f-_FSwipeAngle);
                Debug.Log(_FSwipeAngle);
                sBatsManHitArea.OnHitBall();
                ResultantPrecision = sBatsManHitArea.ResultantPrecision;

                if (_FSwipeAngle < 0)
                    _FSwipeAngle += mfTotalAngle;
                sPlayerController.ActionAccordingToSwipe(_FSwipeAngle);
            }
        }
    }
    float mfTotalAngle = 360;
}
