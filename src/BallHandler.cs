/*
 * Runs one delivered ball from release to removal. Start counts it as a faced ball, registers it
 * with input and events, and caches batsman and bowler components. On bat contact, the swipe angle
 * and ResultantPrecision become a force (CalculateForce) and then a launch velocity
 * (TriggeredBat). Trigger and collision callbacks detect misses, body hits, first ground contact
 * and boundaries. A boundary scores six or four at once; otherwise a delayed CustomDestroy scores
 * runs from where the ball lies and destroys it. OnDestroy then uses the faced-ball count modulo 6
 * to choose between bowling again and changing bowler.
 */
using Facebook.Unity;
using UnityEngine;

public class BallHandler : MonoBehaviour, GameEventHandler.GameEventHandlerInterface
{
    /// <summary>
    /// Set to HittedByBat on bat contact, BondaryTriggered by the boundary trigger and Bowled by
    /// the Bowling event. Collision scoring and CustomDestroy read it to decide whether this ball
    /// may still score.
    /// </summary>
    public eBallState _BallState;
    /// <summary>
    /// Per-ball flags; _IsBallPitchedOnGround decides whether a boundary hit counts six or four.
    /// </summary>
    public BALLSTATSDATA _CurrentBallStats = new BALLSTATSDATA();

    private InputEvents mInputEvents;
    public float ResultantPrecision;

    private BatsManHitArea _sBatManHit;
    private BowlerEditor _SBowlerEditor;

    public InputEvents _sInputEventref;
    [SerializeField]
    private float _HitForce;
    private PlayerAnimController _sPlayerAnimationRef;
    private float AngleOfSwipe;

    private Rigidbody _rbBallRB;
    Vector3 mfVelocityToApply = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// One-shot gate for UpdateGamePlaytTexts, set in Start and cleared on its first use. Only the
    /// first score pushed for this ball reaches the GUI and analytics; later calls do nothing.
    /// </summary>
    private bool _mbUpdateScore;

    /// <summary>
    /// Static handle to the most recently started ball, assigned in Start.
    /// </summary>
    public static BallHandler mInstance;
    private float mExtraSpeed;

    public bool _WithBounce;
    private Ray ray;
    private RaycastHit hit;
    private Transform mt_Transform;                         //Ball cached Transform

    public Transform _MainCamera;                          //MainCamera Reference
    private float mf_Distance;
    private float mf_Scale;
    /// <summary>
    /// Set by the six, four and TWO precision bands of TriggeredBat.
    /// </summary>
    private bool _SelectedScore;
    public bool _Boundry;

    private int _Test;
    private int mi_BowlerChangePopUpTime;
    private int Testvalue;
    /// <summary>
    /// Guards the Game-scene boundary scoring so a second boundary collision cannot add runs again.
    /// </summary>
    private bool bBoundryCollected;
    public Transform _BallIndicator;
    private bool UpdateScore;
    public bool _FeilderCollider;
    private float mf_MinDistance = 0.01435572f;
    private float mf_MaxSCale = 0.1435572f;
    /// <summary>
    /// Chooses between the two velocity formulas in TriggeredBat; while true, every band uses the
    /// force-scaled formulas in the else branches.
    /// </summary>
    private bool mb_NewControls = true;


    void Start()
    {
        // Counted before anything else, so on the sixth ball every "% 6 == 0" check in this class
        // is true and treats it as the last ball of an over.
        GameHandler.instance._iTotalNoOfBallsFaced++;
        _sInputEventref = GameHandler.instance.GetPlayerRef.GetInputEventRef;
        _sInputEventref.AssignBallHandler(this);

        GameEventHandler.Instance.RegisterForEvents(gameObject.name, this);

        _sBatManHit = GameHandler.instance.GetPlayerRef.GetComponent<BatsManHitArea>();
        _SBowlerEditor = GameHandler.instance.GetBowlerRef.GetComponent<BowlerEditor>();
        _sPlayerAnimationRef = GameHandler.instance.GetPlayerRef.GetComponent<PlayerAnimController>();
        _sPlayerAnimationRef.EnableInputs();
        _rbBallRB = this.gameObject.GetComponent<Rigidbody>();
        ResultantPrecision = 0f;
        _mbUpdateScore = true;
        GameHandler.instance.GetPlayerRef.GetComponent<PlayerHandler>().mfSwipeAngle = 0f;
        GameHandler.instance._iBallScore = 0;
        GameEventHandler.Instance.GameEvent = eGameEvents.Batting;
        mInstance = this;
        mt_Transform = transform;
        _MainCamera = Camera.main.transform;
        PlayerHandler.instance.ColliderStates(true);
    }

    void Update()
    {
        // The indicator follows the ball's position, but its rotation is reset each frame to a
        // fixed 90 degrees about X, so the ball's spin never carries over to it.
        _BallIndicator.position = mt_Transform.position;
        _BallIndicator.eulerAngles = new Vector3(90f, 0f, 0f);
    }

    #region GameEventHandler.GameEventHandlerInterface
    void GameEventHandler.GameEventHandlerInterface.OnEventReceived(eGameEvents pEvent)
    {
        switch (pEvent)
        {
            case eGameEvents.Batting:
                break;
            case eGameEvents.Bowling:
                // A Bowled ball makes OnDestroy skip scheduling the next bowling animation.
                _BallState = eBallState.Bowled;
                break;
            default:
                break;
        }
    }

    #endregion //GameEventHandler.GameEventHandlerInterface

    public void ResetBall()
    {
        _CurrentBallStats = new BALLSTATSDATA();
    }

    void OnTriggerEnter(Collider other)
    {
        // Dispatches on the other object's name, so a renamed scene object silently stops matching
        // its case.
        switch (other.transform.name)
        {
            case "bat":
                GameEventHandler.Instance.GameEvent = eGameEvents.Fielding;
                // Only the first bat contact runs OnHit, and every OnHit path sets HittedByBat.
                // Later touches only repeat the event switch and the collider and target changes
                // below.
                if (_BallState != eBallState.HittedByBat)
                {
                    Invoke("WaitForBall", 1f);
                    OnHit();
                }
                PlayerHandler.instance.ColliderStates(false);
                _sPlayerAnimationRef.BallTargetSet(false);
                break;
            case "MissingCollider":
                Debug.Log("Missed Shot");
                // A miss counts only while the ball is still in the None state, so a ball already
                // hit is never scored as missed.
                if (_BallState == eBallState.None)
                {
                    GameEventHandler.Instance.GameEvent = eGameEvents.Fielding;
                    GameHandler.instance._iBallScore = 0;
                    UpdateGamePlaytTexts();
                    GuiHandler.instance.UpdateShotType("MISSED", 0);
                    // Cancelling before re-invoking keeps at most one CustomDestroy pending. At
                    // the end of an over (for example ball 12, where 12 % 6 == 0) the delay is 1.5
                    // s instead of 0.5 s, unless the game is over.
                    CancelInvoke("CustomDestroy");
                    if (GameHandler.instance._iTotalNoOfBallsFaced % 6 == 0 && GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
                    {
                        Invoke("CustomDestroy", 1.5f);
                    }
                    else
                    {
                        Invoke("CustomDestroy", 0.5f);
                    }
                    _sPlayerAnimationRef.BallTargetSet(false);
                    GameHandler.instance.UpdateContinuallySix(false);
                    GameHandler.instance.UpdateContinuallyFour(false);
                    SoundHandler.instance.GloveSound(1f);
                    mi_BowlerChangePopUpTime = 0;
                    GuiHandler.instance.UpdateShotType("MISSED", 0f);
                }
                break;
            case "BoundaryCollider":
                _sPlayerAnimationRef.BallTargetSet(false);
                // The boundary trigger only changes state; runs for boundaries come from the
                // collision with a "Boundry"-tagged collider in OnCollisionEnter.
                TriggeredBoundary();
                break;
            case "LeaveAnimationCollider":
                _sPlayerAnimationRef.PlayBatsmanAnimation(eBatsmanAnimType.Leave);
                break;
        }
    }

    void UpdateGamePlaytTexts()
    {
        // The gate makes every later call for the same ball a no-op. Whichever path sets
        // _iBallScore and calls this first decides what is shown and reported.
        if (_mbUpdateScore)
        {
            _mbUpdateScore = false;
            GuiHandler.instance.UpdateScorePerBall();
            GuiHandler.instance.UpdateScoreCount();
            UpdateTypeOfShot();
            GoogleAnalyticsHandler.mInstance.ScoreUpdate(GameHandler.instance._iBallScore);
        }
    }

    void WaitForBall()
    {
        _sPlayerAnimationRef.PlayBatsmanAnimation(eBatsmanAnimType.WaitForNextBall);
    }

    void OnHit()
    {
        // A swipe angle of exactly 0, or one in (240, 300], gives a weak default hit through
        // OnIdleState. Any other angle uses the input precision for a forced shot.
        AngleOfSwipe = GameHandler.instance._GoBatsman.GetComponent<PlayerHandler>().mfSwipeAngle;
        if (AngleOfSwipe == 0)
        {
            OnIdleState();
        }

        else if (AngleOfSwipe > 240 && AngleOfSwipe <= 300)
        {
            OnIdleState();
        }
        else
        {
            ResultantPrecision = _sInputEventref.ResultantPrecision;

            CalculateForce();
        }
        Debug.Log("Precision:" + ResultantPrecision);

    }

    void CalculateForce()
    {
        // mExtraSpeed is zeroed here, so every band edge below is the bare constant.
        mExtraSpeed = 0f;
        // Maps precision to a force tier, with the best tier in the middle: 0.5 falls in (0.4,
        // 0.6] and gives six force, 0.35 gives four force, and 0.15 gives normal force. Values of
        // 0.1 or less, and 1 or more (including -1), give force 0.
        if (ResultantPrecision > 0.1 - mExtraSpeed && ResultantPrecision <= 0.2 - mExtraSpeed)
        {
            _HitForce = DataHandler._fForceForNormalShots;
        }
        else if (ResultantPrecision > 0.2f - mExtraSpeed && ResultantPrecision <= 0.3f - mExtraSpeed)
        {
            _HitForce = DataHandler._fForceForNormalShots;
        }
        else if (ResultantPrecision > 0.3f - mExtraSpeed && ResultantPrecision <= 0.4f - mExtraSpeed)
        {
            _HitForce = DataHandler._fForceForFourShot;
        }
        else if (ResultantPrecision > 0.4f - mExtraSpeed && ResultantPrecision <= 0.6f + mExtraSpeed)
        {
            // The six force is used only when the batsman animation reports no velocity error
            // correction; any correction caps the shot at four force.
            if (_sPlayerAnimationRef._eBallVecolityErrorCorrection == eBallVecolityErrorCorrection.None)
            {
                _HitForce = DataHandler._fForceforSixShot;
            }
            else
            {
                _HitForce = DataHandler._fForceForFourShot;
            }
        }
        else if (ResultantPrecision > 0.6f + mExtraSpeed && ResultantPrecision <= 0.7f + mExtraSpeed)
        {
            _HitForce = DataHandler._fForceForFourShot;
        }
        else if (ResultantPrecision > 0.7f + mExtraSpeed && ResultantPrecision <= 0.8f + mExtraSpeed)
        {
            _HitForce = DataHandler._fForceForNormalShots;
        }
        else if (ResultantPrecision > 0.8f + mExtraSpeed && ResultantPrecision < 1f)
        {
            _HitForce = DataHandler._fForceForNormalShots;
        }
        else
        {
            _HitForce = 0;
        }
        TriggeredBat(_HitForce);
    }

    void TriggeredBat(float pForce)
    {
        _BallState = eBallState.HittedByBat;
        IndicatorEnable(true);
        AngleOfSwipe = GameHandler.instance._GoBatsman.GetComponent<PlayerHandler>().mfSwipeAngle;
        if (!mb_NewControls)
        {
            mfVelocityToApply.Set(10f * Mathf.Cos(0.017453292f * AngleOfSwipe), 10f * Mathf.Sin(0.017453292f * AngleOfSwipe + pForce), 10f + pForce);
            mfVelocityToApply.x = mfVelocityToApply.x + 1f * mfVelocityToApply.x;
        }
        else
        {
            // Angles are converted to radians with the degree-to-radian factor. X and Z come from
            // the swipe direction scaled by force, and Y from precision. For an angle of 90
            // degrees and force F this gives (0, 3P, 2F).
            mfVelocityToApply.Set(3f * Mathf.Cos(0.017453292f * AngleOfSwipe) * pForce, 3f * ResultantPrecision,
                2f * Mathf.Sin(0.017453292f * AngleOfSwipe) * pForce);
        }
        // These bands use strict bounds, unlike the inclusive upper bounds in CalculateForce. A
        // precision exactly on an edge, such as 0.4 or 0.6, matches no branch and keeps the base
        // velocity set above.
        if (ResultantPrecision > 0.4f - mExtraSpeed && ResultantPrecision < 0.6f + mExtraSpeed)
        {
            if (_sPlayerAnimationRef._eBallVecolityErrorCorrection == eBallVecolityErrorCorrection.None)
            {
                if (!mb_NewControls)
                {
                    mfVelocityToApply.y = mfVelocityToApply.y + mfVelocityToApply.y;
                    if (mfVelocityToApply.y < 18f)
                        mfVelocityToApply.y = 19.5f;
                    mfVelocityToApply.z = mfVelocityToApply.z * 2.5f;
                }
                else
                {
                    // The perfect-hit launch has a fixed upward speed of 20 and 5 times the force
                    // along the swipe direction.
                    mfVelocityToApply.Set(5f * Mathf.Cos(0.017453292f * AngleOfSwipe) * pForce, 20f, 5f * Mathf.Sin(0.017453292f * AngleOfSwipe) * pForce);
                }
                _SelectedScore = true;
                // Only this perfect-hit branch turns on the trail and its child effect, and it
                // plays bat sound 1 instead of 0.
                Invoke("TrailRendererEnable", 0f);
                ParticlesEffectHandler.Instance.BatPerefectHit(transform.position);
                SoundHandler.instance.BatHitSound(1, 1f);
                mi_BowlerChangePopUpTime = 2;
                Debug.Log("SIX");
            }
            else if (_sPlayerAnimationRef._eBallVecolityErrorCorrection == eBallVecolityErrorCorrection.Four)
            {
                if (!mb_NewControls)
                {
                    mfVelocityToApply.Set(20f * Mathf.Cos(0.017453292f * AngleOfSwipe), pForce, 20f * Mathf.Sin(0.017453292f * AngleOfSwipe + pForce));
                    mfVelocityToApply.z = mfVelocityToApply.z * 2.5f;
                }
                else
                {
                    // The four-tier launch uses 7 times the force along the swipe and 10 times the
                    // precision upward.
                    mfVelocityToApply.Set(7f * Mathf.Cos(0.017453292f * AngleOfSwipe) * pForce, 10f * ResultantPrecision, 7f * Mathf.Sin(0.017453292f * AngleOfSwipe) * pForce);
                }
                _SelectedScore = true;
                ParticlesEffectHandler.Instance.BatHit(transform.position);
                SoundHandler.instance.BatHitSound(0, 1f);
                mi_BowlerChangePopUpTime = 2;
                Debug.Log("Four");
            }
        }
        else if (ResultantPrecision > 0.3f - mExtraSpeed && ResultantPrecision < 0.4f - mExtraSpeed || ResultantPrecision > 0.6f + mExtraSpeed && ResultantPrecision < 0.7f + mExtraSpeed)
        {
            // Covers precision just outside the perfect band on either side, (0.3, 0.4) or (0.6,
            // 0.7), with a launch 6 times the force.
            if (!mb_NewControls)
            {
                mfVelocityToApply.z = mfVelocityToApply.z * 2.5f;
            }
            else
            {
                mfVelocityToApply.Set(6f * Mathf.Cos(0.017453292f * AngleOfSwipe) * pForce, 10f * ResultantPrecision, 6f * Mathf.Sin(0.017453292f * AngleOfSwipe) * pForce);
            }
            _SelectedScore = true;
            ParticlesEffectHandler.Instance.BatHit(transform.position);
            SoundHandler.instance.BatHitSound(0, 0.8f);
            mi_BowlerChangePopUpTime = 2;
            Debug.Log("TWO");
        }
        else if (ResultantPrecision > 0.2f - mExtraSpeed && ResultantPrecision < 0.3f - mExtraSpeed || ResultantPrecision > 0.7f + mExtraSpeed && ResultantPrecision < 0.8f + mExtraSpeed)
        {
            // Covers (0.2, 0.3) or (0.7, 0.8); unlike the band above, it does not set
            // _SelectedScore.
            if (!mb_NewControls)
            {
                mfVelocityToApply.y = mfVelocityToApply.y / 4f;
            }
            else
            {
                mfVelocityToApply.Set(4f * Mathf.Cos(0.017453292f * AngleOfSwipe) * pForce, 4f * ResultantPrecision, 4f * Mathf.Sin(0.017453292f * AngleOfSwipe) * pForce);
            }
            ParticlesEffectHandler.Instance.BatHit(transform.position);
            SoundHandler.instance.BatHitSound(0, 0.8f);
            mi_BowlerChangePopUpTime = 2;
            Debug.Log("Two");
        }
        else if (ResultantPrecision > 0 && ResultantPrecision < 0.2f - mExtraSpeed || ResultantPrecision > 0.8f + mExtraSpeed && ResultantPrecision < 1f + mExtraSpeed)
        {
            // Covers the outermost bands, (0, 0.2) or (0.8, 1), with the same factors as the band
            // above.
            if (!mb_NewControls)
            {

            }
            else
            {
                mfVelocityToApply.Set(4f * Mathf.Cos(0.017453292f * AngleOfSwipe) * pForce, 4f * ResultantPrecision, 4f * Mathf.Sin(0.017453292f * AngleOfSwipe) * pForce);

            }
            ParticlesEffectHandler.Instance.BatHit(transform.position);
            SoundHandler.instance.BatHitSound(0, 0.8f);
            mi_BowlerChangePopUpTime = 2;
        }

        else if (ResultantPrecision == -1)
        {
            // Reached only when precision is exactly -1. CalculateForce gives that value force 0,
            // so the new-controls velocity is (0, -2, 0), and the ball score is reset to 0.
            if (!mb_NewControls)
            {
                mfVelocityToApply.y = mfVelocityToApply.y / 8f;
            }
            else
            {
                mfVelocityToApply.Set(4f * Mathf.Cos(0.017453292f * AngleOfSwipe) * pForce, 2f * ResultantPrecision, 4f * Mathf.Sin(0.017453292f * AngleOfSwipe) * pForce);
            }
            GameHandler.instance._iBallScore = 0;
            ParticlesEffectHandler.Instance.BatHit(transform.position);
            SoundHandler.instance.BatHitSound(0, 0.5f);
            mi_BowlerChangePopUpTime = 0;
        }
        // The velocity is applied once, after whichever branch ran, so each branch only has to
        // edit mfVelocityToApply.
        _rbBallRB.velocity = mfVelocityToApply;
        UpdateAtStartShot();
    }

    void OnIdleState()
    {
        // Marks the ball as hit, so later misses and body hits are ignored, and sends a fixed soft
        // push of 1 up and 10 along Z with a score of 0.
        _BallState = eBallState.HittedByBat;
        IndicatorEnable(true);
        mfVelocityToApply.Set(0f, 1f, 10f);
        _rbBallRB.velocity = mfVelocityToApply;
        GameHandler.instance._iBallScore = 0;
        UpdateGamePlaytTexts();
        SoundHandler.instance.BatHitSound(0, 0.5f);
    }

    void OnCollisionEnter(Collision Other)
    {
        switch (Other.transform.name)
        {
            case "BodyBatsMan":
                // A body hit ends the ball only if the bat never touched it. It scores 0 and
                // schedules removal after 1.5 s.
                if (_BallState == eBallState.None)
                {
                    GameEventHandler.Instance.GameEvent = eGameEvents.Fielding;
                    GameHandler.instance._iBallScore = 0;
                    UpdateGamePlaytTexts();
                    CancelInvoke("CustomDestroy");
                    Invoke("CustomDestroy", 1.5f);
                    _sPlayerAnimationRef.BallTargetSet(false);
                    GameHandler.instance.UpdateContinuallySix(false);
                    GameHandler.instance.UpdateContinuallyFour(false);
                    SoundHandler.instance.GloveSound(1f);
                    mi_BowlerChangePopUpTime = 0;
                }
                break;
        }

        // Any collision with a "Boundry"-tagged collider sets _Boundry, so CustomDestroy skips
        // distance-based runs, and hides the indicator.
        if (Other.collider.tag == "Boundry")
        {
            _Boundry = true;
            IndicatorEnable(false);
        }

        // The first non-boundary, non-fielder collision after a hit counts as pitching. Boundary
        // contacts are excluded, so a ball whose first landing is the boundary stays unpitched and
        // scores six below.
        if (!_CurrentBallStats._IsBallPitchedOnGround && _BallState == eBallState.HittedByBat && Other.collider.tag != "Boundry" && Other.collider.tag != "Fielder")
        {
            _CurrentBallStats._IsBallPitchedOnGround = true;
            if (_SelectedScore == true)
            {
                CancelInvoke("CustomDestroy");
                // Either way the ball is removed 2.5 s after its first bounce unless a boundary
                // reschedules it sooner.
                Invoke("CustomDestroy", 2.5f);
            }
            else
            {
                CancelInvoke("CustomDestroy");
                Invoke("CustomDestroy", 2.5f);

            }
        }

        // An unpitched ball reaching the boundary scores six; a pitched one scores four.
        if (!_CurrentBallStats._IsBallPitchedOnGround)
        {

            switch (GameSceneManager.Instance._eCurrentScene)
            {
                case GameSceneManager.eCurrentScene.Game:
                    if (Other.collider.tag == "Boundry" && bBoundryCollected == false)
                    {
                        bBoundryCollected = true;
                        // Disabling the sphere collider stops further collisions from re-entering
                        // this scoring.
                        gameObject.GetComponent<SphereCollider>().enabled = false;
                        GameHandler.instance._iBallScore = 6;
                        GameHandler.instance._iNumberOfSixes = GameHandler.instance._iNumberOfSixes + 1;
                        Testvalue++;
                        Debug.Log("Test Value" + Testvalue);
                        // Runs while the gate is still open, so the six is what the GUI shows for
                        // this ball.
                        UpdateGamePlaytTexts();
                        CancelInvoke("CustomDestroy");
                        if (GameHandler.instance._iTotalNoOfBallsFaced % 6 == 0 && GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
                        {
                            Invoke("CustomDestroy", 2f);
                        }
                        else
                        {
                            Invoke("CustomDestroy", 0f);
                        }
                        GameHandler.instance.UpdateContinuallySix(true);
                        GameHandler.instance.UpdateContinuallyFour(false);

                        SoundHandler.instance.FourSixSound(1f);
                        GameHandler.instance.UpdateTotalGameData(eGameTotalData.Six);
                        CloudAnimationHomeRunDerby.instance.AnimationAtBoundry();
                        // With double scoring on, a six adds 12 to the total and a four adds 8.
                        if (GameHandler.instance._bDoubleScore == true)
                        {
                            GameHandler.instance._iTotalScore += (2 * GameHandler.instance._iBallScore);
                        }
                        else
                        {
                            GameHandler.instance._iTotalScore += GameHandler.instance._iBallScore;
                        }

                        GuiHandler.instance.UpdateScoreCount();
                        GameHandler.instance.UpdateTotalGameData(eGameTotalData.Score);
                    }
                    break;
                case GameSceneManager.eCurrentScene.Tutorials:
                    if (Other.collider.tag == "Boundry" && bBoundryCollected == false)
                    {
                        // Tutorial boundaries only schedule removal and show the stats popup; no
                        // runs are recorded.
                        CancelInvoke("CustomDestroy");
                        if (GameHandler.instance._iTotalNoOfBallsFaced % 6 == 0 && GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
                        {
                            Invoke("CustomDestroy", 2f);
                        }
                        else
                        {
                            Invoke("CustomDestroy", 0f);
                        }
                        ParticlesEffectHandler.Instance.StatsPopUp(true);
                        SoundHandler.instance.FourSixSound(1f);

                    }
                    break;
            }
        }
        else if (_CurrentBallStats._IsBallPitchedOnGround == true)
        {
            if (Other.collider.tag == "Boundry" && bBoundryCollected == false)
            {
                GameSceneManager.eCurrentScene scene = GameSceneManager.Instance._eCurrentScene;
                switch (scene)
                {
                    case GameSceneManager.eCurrentScene.Game:
                        bBoundryCollected = true;
                        gameObject.GetComponent<SphereCollider>().enabled = false;
                        // A four, recorded with the same steps as the six above apart from the
                        // counters and the streak flags.
                        GameHandler.instance._iBallScore = 4;
                        GameHandler.instance._iNumberOfFours = GameHandler.instance._iNumberOfFours + 1;
                        UpdateGamePlaytTexts();
                        CancelInvoke("CustomDestroy");
                        if (GameHandler.instance._iTotalNoOfBallsFaced % 6 == 0 && GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
                        {
                            Invoke("CustomDestroy", 2f);
                        }
                        else
                        {
                            Invoke("CustomDestroy", 0f);
                        }
                        GameHandler.instance.UpdateContinuallySix(false);
                        GameHandler.instance.UpdateContinuallyFour(true);
                        SoundHandler.instance.FourSixSound(1f);
                        GameHandler.instance.UpdateTotalGameData(eGameTotalData.Four);
                        CloudAnimationHomeRunDerby.instance.AnimationAtBoundry();
                        if (GameHandler.instance._bDoubleScore == true)
                        {
                            GameHandler.instance._iTotalScore += (2 * GameHandler.instance._iBallScore);
                        }
                        else
                        {
                            GameHandler.instance._iTotalScore += GameHandler.instance._iBallScore;
                        }

                        GuiHandler.instance.UpdateScoreCount();
                        GameHandler.instance.UpdateTotalGameData(eGameTotalData.Score);
                        break;
                    case GameSceneManager.eCurrentScene.Tutorials:
                        // Like the Game case, this does not set bBoundryCollected, so a repeated
                        // boundary collision reschedules removal again.
                        CancelInvoke("CustomDestroy");
                        if (GameHandler.instance._iTotalNoOfBallsFaced % 6 == 0 && GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
                        {
                            Invoke("CustomDestroy", 2f);
                        }
                        else
                        {
                            Invoke("CustomDestroy", 0f);
                        }
                        ParticlesEffectHandler.Instance.StatsPopUp(true);

                        break;
                }
            }
        }
    }

    void UpdateFourSix()
    {
    }

    void TriggeredBoundary()
    {
        // Leaving the HittedByBat state means CustomDestroy will not award distance runs and later
        // collisions cannot mark the ball as pitched.
        _CurrentBallStats._IsBoundaryReached = true;
        _BallState = eBallState.BondaryTriggered;
    }

    void OnBecameInvisible()
    {
    }
    void UpdateAtStartShot()
    {
        // "GOOD" is shown first so any precision outside every band still gets a label. Only (0.4,
        // 0.6) replaces it with "PERFECT".
        GuiHandler.instance.UpdateShotTypeStart("GOOD", ResultantPrecision);
        if (ResultantPrecision > 0.1f - mExtraSpeed && ResultantPrecision < 0.2f - mExtraSpeed)
        {
            GuiHandler.instance.UpdateShotTypeStart("GOOD", ResultantPrecision);
        }
        else if (ResultantPrecision > 0.2f - mExtraSpeed && ResultantPrecision < 0.3f - mExtraSpeed)
        {
            GuiHandler.instance.UpdateShotTypeStart("GOOD", ResultantPrecision);
        }
        else if (ResultantPrecision > 0.3 - mExtraSpeed && ResultantPrecision < 0.4f - mExtraSpeed)
        {
            GuiHandler.instance.UpdateShotTypeStart("GOOD", ResultantPrecision);
        }
        else if (ResultantPrecision > 0.4f - mExtraSpeed && ResultantPrecision < 0.6f + mExtraSpeed)
        {
            GuiHandler.instance.UpdateShotTypeStart("PERFECT", ResultantPrecision);
        }
        else if (ResultantPrecision > 0.6f + mExtraSpeed && ResultantPrecision < 0.7f + mExtraSpeed)
        {
            GuiHandler.instance.UpdateShotTypeStart("GOOD", ResultantPrecision);
        }
        else if (ResultantPrecision > 0.7f + mExtraSpeed && ResultantPrecision < 0.8f + mExtraSpeed)
        {
            GuiHandler.instance.UpdateShotTypeStart("GOOD", ResultantPrecision);
        }
        else if (ResultantPrecision > 0.8f + mExtraSpeed && ResultantPrecision < 1f + mExtraSpeed)
        {
            GuiHandler.instance.UpdateShotTypeStart("GOOD", ResultantPrecision);
        }


    }

    void UpdateTypeOfShot()
    {
    }

    void CustomDestroy()
    {

        // On the last ball of an over, and while the game is not over, a bowler change is
        // scheduled for 2 s later and flagged on GameManager.
        if (GameHandler.instance._iTotalNoOfBallsFaced % 6 == 0)
        {
            if (GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
            {
                if ((_Boundry == true) && GameManager.mInstance._eGameState == GameManager.eGameState.GameOver)
                {
                    _SBowlerEditor.ChangeBowler();
                }
                else
                {
                    _SBowlerEditor.Invoke("ChangeBowler", 2f);
                    GameManager.mInstance.isBowlerChange = true;
                }
            }
            // Clears any further pending CustomDestroy, since this call already runs removal.
            CancelInvoke("CustomDestroy");
        }
        if (_BallState == eBallState.HittedByBat)
        {
            // Only a hit ball that never touched a boundary earns runs from where it lies;
            // boundary balls already scored in OnCollisionEnter.
            if (_Boundry == false)
            {
                Vector3 MinimumScorePos;
                MinimumScorePos = new Vector3(transform.position.x, 0, transform.position.z);
                // Runs are the value TotalScoreUpdate returns for the ball's ground position
                // (height set to 0), divided by 20 and truncated: 47 gives 2 runs, 19 gives 0.
                GameHandler.instance._iBallScore = (int)(GameManager.mInstance.TotalScoreUpdate(MinimumScorePos) / 20);

                Debug.Log("Minimum Dis " + GameManager.mInstance.TotalScoreUpdate(transform.position));
                UpdateGamePlaytTexts();
                GameHandler.instance.UpdateContinuallySix(false);
                GameHandler.instance.UpdateContinuallyFour(false);
                GameHandler.instance.UpdateTotalGameData(eGameTotalData.Score);
                // Only 1, 2 and 3 runs have their own tally; any other value is recorded only
                // under Score above.
                switch (GameHandler.instance._iBallScore)
                {
                    case 1:
                        GameHandler.instance.UpdateTotalGameData(eGameTotalData.One);
                        break;
                    case 2:
                        GameHandler.instance.UpdateTotalGameData(eGameTotalData.Two);
                        break;
                    case 3:
                        GameHandler.instance.UpdateTotalGameData(eGameTotalData.Three);
                        break;
                }
                if (GameHandler.instance._bDoubleScore == true)
                {
                    GameHandler.instance._iTotalScore += (2 * GameHandler.instance._iBallScore);
                }
                else
                {
                    GameHandler.instance._iTotalScore += GameHandler.instance._iBallScore;
                }
                GuiHandler.instance.UpdateScoreCount();
            }
            else
            {
                UpdateGamePlaytTexts();
            }
        }

        // Every ball, whatever its outcome, is counted toward overs and mission data before the
        // object is destroyed.
        GameHandler.instance.UpdateTotalGameData(eGameTotalData.Overs);
        GameHandler.instance.UpdateInDataMission();

        Destroy(gameObject);
    }
    void ChangeBowlerStats()
    {
        _SBowlerEditor.ChangeBowler();
    }
    void BowlerChangePopUp()
    {
        if (GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
        {
            _SBowlerEditor.ChangeBowler();
        }
    }

    void OnDestroy()
    {
        if (GameHandler.instance._iTotalNoOfBallsFaced % 6 == 0 && GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
        {
            // The last ball of an over puts the game into the bowler-change state instead of
            // bowling again, unless the game is already over.
            GameManager.mInstance._eGameState = GameManager.eGameState.ChangeBowlerState;
            UpdateGamePlaytTexts();
        }
        else
        {
            UpdateGamePlaytTexts();
        }
        // Unless the ball was flagged Bowled, the next delivery is scheduled 1 s later, but only
        // mid-over and while the game is in Play. At the end of an over nothing is scheduled,
        // leaving the next step to the bowler change.
        if (_BallState != eBallState.Bowled)
        {
            if (GameHandler.instance._iTotalNoOfBallsFaced % 6 == 0)
            {

            }
            else
            {
                if (GameManager.mInstance._eGameState == GameManager.eGameState.Play)
                {
                    BowlerHandler.instance.Invoke("PlayBowlingAnimation", 1f);
                }
                else
                {
                    BowlerHandler.instance.CancelInvoke("PlayBowlingAnimation");
                }

            }

        }
        // Mission and century checks run for every destroyed ball, including those removed on
        // quit.
        MissionHandler.Instance.CheckMissionStatsAtGamePlay();
        MissionHandler.Instance.SetDataAtEveryBall();
        GameHandler.instance.CenturyStatusUpdate();
    }
    void TrailRendererEnable()
    {
        // Turns on the ball's trail and its first child, which the perfect-hit branch uses.
        gameObject.GetComponent<TrailRenderer>().enabled = true;
        transform.GetChild(0).gameObject.SetActive(true);

    }

    public void IndicatorEnable(bool pValue)
    {
        // Toggles only the renderer, so Update keeps moving the hidden indicator with the ball.
        _BallIndicator.gameObject.GetComponent<Renderer>().enabled = pValue;
    }
    public void EnableInvoke(int pValue)
    {
    }

    public void CancelInvoke()
    {
        // This parameterless CancelInvoke declared on the class replaces the inherited one for
        // calls through BallHandler. It cancels only the pending CustomDestroy.
        CancelInvoke("CustomDestroy");
    }

    void OnApplicationQuit()
    {
        // Calls this class's CancelInvoke, so only CustomDestroy is cancelled on quit.
        CancelInvoke();
    }
}
