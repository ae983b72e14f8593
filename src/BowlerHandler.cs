using UnityEngine;

/// <summary>
/// The bowler (GameHandler's bowler): runs up and releases a copy of the ball prefab, aimed with
/// ProjectileCalculator at the pitch point BowlerEditor chooses for the delivery.
/// </summary>
public class BowlerHandler : MonoBehaviour {

    public static BowlerHandler instance;

    public GameObject _GoBallPrefab;
    // The ball in play; a destroyed ball compares equal to null, so it is null between balls.
    public GameObject _GoGeneratedBall;
    // The release angle in degrees above the horizontal handed to ProjectileCalculator, which
    // works out the speed that pitches the ball on the point: the lower the angle, the faster the
    // ball. BowlerEditor sets it for each bowler; the speed slider sets minus its value.
    public float _FBallSpeed;
    public BowlerEditor _SBowlerEditor;

    public Transform _TReleasePoint;
    public Animator _BowlerAnimator;
    public float _fRunUpTime = 1.5f;

    void Awake()
    {
        instance = this;
        _SBowlerEditor = GetComponent<BowlerEditor>();
    }

    /// <summary>
    /// Starts the run-up; the ball leaves the hand after _fRunUpTime. A call while a ball is in
    /// play or a run-up is on does nothing, so a delivery is never bowled twice.
    /// </summary>
    public void PlayBowlingAnimation()
    {
        if (_GoGeneratedBall != null || IsInvoking("ReleaseBall"))
            return;

        _BowlerAnimator.Play("Bowling");
        Invoke("ReleaseBall", _fRunUpTime);
    }

    /// <summary>
    /// A delivery happens only while the game is in Play: the ball named "Ball" goes to the
    /// batsman's hit area, is counted once on the overs text and is aimed at the pitch point,
    /// where the BowlingTarget marker is shown.
    /// </summary>
    void ReleaseBall()
    {
        if (GameManager.mInstance._eGameState != GameManager.eGameState.Play)
            return;

        Vector3 lPitchPosition = _SBowlerEditor.GetPitchPosition();
        GameObject lTarget = GameHandler.instance._GoBowlerTarget;
        lTarget.transform.position = lPitchPosition;
        lTarget.SetActive(true);

        _GoGeneratedBall = Instantiate(_GoBallPrefab, _TReleasePoint.position, Quaternion.identity);
        _GoGeneratedBall.name = "Ball";
        Transform lBall = _GoGeneratedBall.transform;
        // GetSpeed also turns the ball along the launch direction.
        float lSpeed = ProjectileCalculator.GetSpeed(lPitchPosition, lBall, _FBallSpeed);
        _GoGeneratedBall.GetComponent<Rigidbody>().velocity = lBall.forward * lSpeed;

        GameHandler.instance.GetPlayerRef.GetComponent<BatsManHitArea>()._Ball = lBall;
        GuiHandler.instance.UpdateBallCount();
        // The double-score offer (running, countdown, available) follows the balls; GuiHandler
        // holds the gameplay screen in the Game scene only.
        if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.GamePlay)
            GuiHandler.instance.UpdateMultiplerValue();
    }

    void Update()
    {
        // Until it is played, the ball's height is taken as it comes to the batsman, for the shot
        // PlayerAnimController picks.
        if (_GoGeneratedBall != null && _GoGeneratedBall.GetComponent<BallHandler>()._BallState == eBallState.None)
        {
            GameHandler.instance._fBallPositionAtBatsManArea = _GoGeneratedBall.transform.position.y;
        }
    }
}
