/*
 * Drives the batsman's Animator from shot requests and gates player input. PlayBatsmanAnimation
 * writes the BatsmanIndex parameter, plays the requested state and, unless the game is over,
 * re-enables input a second later. While BatsmanIndex is 0, as DisableInputs leaves it, nothing
 * plays. Each stroke configures BatsManHitArea and writes BattingDirection. It then picks
 * ShotIndex from the swipe precision, the bowler target's z position and the ball position, and
 * derives the error-correction value from those two animator floats.
 */
using UnityEngine;

/* To manage player animation states and transition between idle and turning animation*/
public class PlayerAnimController : MonoBehaviour {

    public eBatsmanAnimType _eBatsmanAnimType;

	[SerializeField]//to choose the animation controller object here
	private Animator _PlayerAnimator;

    BatsManHitArea _SBatsManHit;

    /// <summary>
    /// Animator state names passed to Play; they must match the state names in the controller
    /// exactly.
    /// </summary>
    string mStrIdleAnim = "HittingGround";
    string mStrReadyAnim= "BeforeHitting";

    string mStrOffDrive = "OffDrive";
    string mStrPullShot= "PullShot";
    string mStrStraightDrive = "StraightDrive";
    string mStrOnDrive = "OnDrive";
    string mStrSquareDrive = "SquareDrive";
    string mStrDefence = "Defence";
    string mStrLeave = "Leave";
    string mStrReadyToHit = "ReadyToHit";
    string mPlayerAnimStateName = "BatsmanState";
    string mPlayerOutReactionAnim = "ReactionAnim";
    string mPlayerWaitReaction = "WaitBallAnim";
    PlayerHandler _sPlayerHandler;

    /// <summary>
    /// Ball position at the batsman's area, copied from GameHandler; SetShotAnimation and
    /// CheckForShot pick ShotIndex by its range.
    /// </summary>
    float _BallPosition;

    public Animator PlayerAnimatorRef
    {
        get { return _PlayerAnimator; }
    }

	/// <summary>
	/// Caches the components the stroke methods need and subscribes GameStart, which OnDestroy
	/// removes again.
	/// </summary>
	void Start () {
        _SBatsManHit = GetComponent<BatsManHitArea>();
        _BallPosition = GameHandler.instance._fBallPositionAtBatsManArea;
        _sPlayerHandler = gameObject.GetComponent<PlayerHandler>();
        EventManager.instance.GameStart += GameStart;
	}

    void GameStart()
    {
        // Clears any facing that UpdateAngles randomised after an out, then shows the ready
        // stance.
        transform.eulerAngles = Vector3.zero;
        PlayBatsManReadyAnimation();
    }
    void OnDestroy()
    {
        EventManager.instance.GameStart -= GameStart;
    }

    public void PlayBatsmanAnimation(eBatsmanAnimType animToPlay)
    {
        // Among these methods, only DisableInputs writes 0. While it holds, every request is
        // dropped, including ReadyToHit.
        if (_PlayerAnimator.GetInteger("BatsmanIndex") == 0)
        {
            return;
        }
        // Refreshed before the switch because the stroke methods read it through SetShotAnimation.
        _BallPosition = GameHandler.instance._fBallPositionAtBatsManArea;
        SetBatsManIndex(animToPlay);
        switch (animToPlay)
        {
            case eBatsmanAnimType.Idle:
                PlayIdleAnim();
                break;
            case eBatsmanAnimType.GettingReady:
                PlayReadyAnim();
                break;
            case eBatsmanAnimType.OffDrive:
                PlayOffDrive();
                break;
            case eBatsmanAnimType.PullShot:
                PlayPullShot();
                break;
            case eBatsmanAnimType.StraightDrive:
                PlayStraightDrive();
                break;
            case eBatsmanAnimType.OnDrive:
                PlayOnDrive();
                break;
            case eBatsmanAnimType.SquareDrive:
                PlaySquareDrive();
                break;
            case eBatsmanAnimType.Defense:
                PlayDefense();
                break;
            case eBatsmanAnimType.Leave:
                PlayLeave();
                break;
            case eBatsmanAnimType.ReadyToHit:
                PlayBatsManReadyAnimation();
                break;
            case eBatsmanAnimType.OutReaction:
                PlayBatsOutReactAnimation();
                    break;
            case eBatsmanAnimType.WaitForNextBall:
                PlayerWaitForBall();
            break;
        }

        // Invoke finds EnableInputs by name, so renaming it would silently stop input from
        // returning. One second after any animation it also resets BatsmanIndex to 1, replacing
        // the 2, 3 or 4 set above.
        if(GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
            Invoke("EnableInputs", 1f);
    }

    void SetBatsManIndex(eBatsmanAnimType animToPlay)
    {
        if (animToPlay == eBatsmanAnimType.ReadyToHit)
        {
            _PlayerAnimator.SetInteger("BatsmanIndex",1);
        }
        else  if (animToPlay == eBatsmanAnimType.Defense)
        {
            _PlayerAnimator.SetInteger("BatsmanIndex",3);
        }
        else  if (animToPlay == eBatsmanAnimType.Leave)
        {
            _PlayerAnimator.SetInteger("BatsmanIndex",4);
        }
        else
        _PlayerAnimator.SetInteger("BatsmanIndex",2);
    }


    /// <summary>
    /// These two methods keep BatsmanIndex and ActiveControls in step: 1 with true, 0 with false.
    /// InputEvents.MouseButtomUp drops swipes while ActiveControls is false.
    /// </summary>
    public void EnableInputs()
    {
        _PlayerAnimator.SetInteger("BatsmanIndex", 1);

        ActiveControls = true;
    }
    public void DisableInputs()
    {
        _PlayerAnimator.SetInteger("BatsmanIndex", 0);

        ActiveControls = false;
    }


    public GameObject _BallTarget;
    public void BallTargetSet(bool pValue)
    {
        _BallTarget.SetActive(pValue);
    }
   public bool ActiveControls = true;


    public void GetInputStatus()
    {
        Debug.Log("BatsManStats " + _PlayerAnimator.GetInteger("BatsmanIndex"));
    }
    void PlayIdleAnim()
    {
        _PlayerAnimator.Play(mStrIdleAnim);
    }

    void PlayReadyAnim()
    {
        _PlayerAnimator.Play(mStrReadyAnim);
    }


    /// <summary>
    /// Every stroke follows the same order: set the hit area blend, write BattingDirection, then
    /// call SetShotAnimation, which reads BattingDirection to set ShotIndex.
    /// UpdateBallDirectionerrorCorrrection comes last because it reads both floats; swapping the
    /// last two would base it on the previous ShotIndex. Blend values 0, 0.25, 0.5, 0.75 and 1
    /// (square, on, straight, off, pull) pair with directions 0.2 to 1.
    /// </summary>
    void PlayOffDrive()
    {
        _SBatsManHit.SetShotType("Hit Position");
        _SBatsManHit.GetHitAreaBlend(0.75f, new Vector2(0f, 1f));
        _PlayerAnimator.SetFloat("BattingDirection",0.8f);
        _PlayerAnimator.Play("BatingActions");
        SetShotAnimation();
        UpdateBallDirectionerrorCorrrection();
    }

    void PlayPullShot()
    {
        _SBatsManHit.SetShotType("Hit Position");
        _SBatsManHit.GetHitAreaBlend(1f, new Vector2(0f, 1f));
         _PlayerAnimator.SetFloat("BattingDirection", 1f);
        _PlayerAnimator.Play("BatingActions");

        SetShotAnimation();
        UpdateBallDirectionerrorCorrrection();
    }

    void PlayStraightDrive()
    {
      
        _SBatsManHit.SetShotType("Hit Position");
        _SBatsManHit.GetHitAreaBlend(0.5f, new Vector2(0f, 1f));
        _PlayerAnimator.SetFloat("BattingDirection", 0.6f);
        _PlayerAnimator.Play("BatingActions");

        SetShotAnimation();
        UpdateBallDirectionerrorCorrrection();
    }

    void PlayOnDrive()
    {
        _SBatsManHit.SetShotType("Hit Position");
        _SBatsManHit.GetHitAreaBlend(0.25f, new Vector2(0f, 1f));
        _PlayerAnimator.SetFloat("BattingDirection",0.4f);
        _PlayerAnimator.Play("BatingActions");

        SetShotAnimation();
        UpdateBallDirectionerrorCorrrection();
    }

    void PlaySquareDrive()
    {
        _SBatsManHit.SetShotType("Hit Position");
        _SBatsManHit.GetHitAreaBlend(0f, new Vector2(0f, 1f));
        _PlayerAnimator.SetFloat("BattingDirection", 0.2f);
        _PlayerAnimator.Play("BatingActions");

        SetShotAnimation();
        UpdateBallDirectionerrorCorrrection();
    }

    /// <summary>
    /// BattingDirection and ShotIndex are not written here, so the correction works from the values
    /// the previous stroke left.
    /// </summary>
    void PlayDefense()
    {
        _SBatsManHit.SetShotType("Hit Defence");
        _SBatsManHit.GetHitAreaBlend(0f, new Vector2(0f, 1f));
        _PlayerAnimator.Play(mStrDefence);
        UpdateBallDirectionerrorCorrrection();
    }

    void PlayLeave()
    {
        _PlayerAnimator.Play(mStrLeave);
    }

    public void PlayBatsManReadyAnimation()
    {
        _PlayerAnimator.Play(mStrReadyToHit);
    }
    void PlayerWaitForBall()
    {
        _PlayerAnimator.Play(mPlayerWaitReaction);
    }
    /// <summary>
    /// UpdateAngles is reached through Invoke, which looks it up by name, so that name must stay as
    /// it is.
    /// </summary>
    public void PlayBatsOutReactAnimation()
    {
        
        _PlayerAnimator.Play(mPlayerOutReactionAnim);
        Invoke("UpdateAngles",0f);
    }

    /// <summary>
    /// The int overload of Random.Range excludes its maximum, so the yaw is a whole number from 80
    /// to 99 degrees.
    /// </summary>
    void UpdateAngles()
    {
        _PlayerAnimator.gameObject.transform.eulerAngles = new Vector3(0,Random.Range(80,100),0);
    }

    /// <summary>
    /// FromIndex is not read; the batsman always returns to the idle state.
    /// </summary>
    public void ResetToReadyAnimation(int FromIndex)
    {
        PlayIdleAnim();
    }

    void OnTriggerEnter(Collider other)
    {
        switch(other.transform.name)
        {
                case "BallPrefab":
                break;
        }
    }

    public eBallVecolityErrorCorrection _eBallVecolityErrorCorrection;
    /// <summary>
    /// The == tests match only the exact literals the stroke methods write. Square drive and pull
    /// give Four when ShotIndex is 0 and Six otherwise; on, straight and off drives give the
    /// reverse. A direction of 0, or any unlisted value, leaves the field unchanged. Example: a
    /// pull with ShotIndex 0.5 gives Six.
    /// </summary>
    void UpdateBallDirectionerrorCorrrection()
    {
        if (_PlayerAnimator.GetFloat("BattingDirection") == 0)
        {
        }
        else if (_PlayerAnimator.GetFloat("BattingDirection") == 0.2f)
        {
            if (_PlayerAnimator.GetFloat("ShotIndex") == 0f)
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Four;
            }
            else
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Six;
            }
        }
        else if (_PlayerAnimator.GetFloat("BattingDirection") == 0.4f)
        {
            if (_PlayerAnimator.GetFloat("ShotIndex") == 0f)
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Six;
            }
            else
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Four;
            }
        }
        else if (_PlayerAnimator.GetFloat("BattingDirection") == 0.6f)
        {
            if (_PlayerAnimator.GetFloat("ShotIndex") == 0f)
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Six;
            }
            else
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Four;
            }
        }
        else if (_PlayerAnimator.GetFloat("BattingDirection") == 0.8f)
        {
            if (_PlayerAnimator.GetFloat("ShotIndex") == 0f)
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Six;
            }
            else
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Four;
            }
        }
        else if (_PlayerAnimator.GetFloat("BattingDirection") == 1f)
        {
            if (_PlayerAnimator.GetFloat("ShotIndex") == 0f)
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Four;
            }
            else
            {
                _eBallVecolityErrorCorrection = eBallVecolityErrorCorrection.Six;
            }
        }
    }

    float Precision;
    /// <summary>
    /// Reads the precision InputEvents stored from the last swipe. If the bowler target's z exceeds
    /// -7.5 and precision lies in 0.4 to 0.6 inclusive, a pull picks ShotIndex 0, 0.5 or 1 for ball
    /// positions below 0.75, below 1 and below 1.5; other strokes get 0. Otherwise, including a
    /// miss scored -1, CheckForShot decides. Positions of 0 or less, exactly 0.75, or 1.5 and above
    /// keep the previous ShotIndex.
    /// </summary>
    void SetShotAnimation()
    {
        Precision=_sPlayerHandler.GetInputEventRef.ResultantPrecision;
        if (GameHandler.instance._GoBowlerTarget.transform.position.z > -7.5f)
        {
            if (Precision <= 0.6f && Precision >= 0.4f)
            {

                    if (_PlayerAnimator.GetFloat("BattingDirection") == 1)
                    {
                        if (_BallPosition > 0f && _BallPosition < 0.75f)
                        {
                            _PlayerAnimator.SetFloat("ShotIndex", 0);
                        }
                        else if (_BallPosition > 0.75f && _BallPosition < 1)
                        {
                            _PlayerAnimator.SetFloat("ShotIndex", 0.5f);
                        }
                        else if (_BallPosition > 0.75f && _BallPosition < 1.5)
                        {
                            _PlayerAnimator.SetFloat("ShotIndex", 1);
                        }
                    }
                    else
                    {
                        _PlayerAnimator.SetFloat("ShotIndex", 0);
                    }
            }
            else
            {
                CheckForShot();
            }
        }
        else
        {
            CheckForShot();
        }
    }
  
    /// <summary>
    /// For a pull: 0.33 below 1 (or 0 when the bowler target's z is -6.5 or less), 0.66 between 1
    /// and 1.25, and 1 between 1.25 and 1.5. Other strokes get 0.5 below 1 and 1 below 1.5. All
    /// bounds are exclusive, so exactly 1, or 1.25 for a pull, keeps the previous ShotIndex.
    /// Example: a straight drive at 1.2 gives ShotIndex 1 and then the Four correction.
    /// </summary>
    void CheckForShot()
    {
        if (_PlayerAnimator.GetFloat("BattingDirection") == 1)
        {
            if (GameHandler.instance._GoBowlerTarget.transform.position.z > -6.5f)
            {
                if (_BallPosition > 0f && _BallPosition < 1f)
                {
                    _PlayerAnimator.SetFloat("ShotIndex", 0.33f);
                }
                else if (_BallPosition > 1f && _BallPosition < 1.25f)
                {
                    _PlayerAnimator.SetFloat("ShotIndex", 0.66f);
                }
                else if (_BallPosition > 1.25f && _BallPosition < 1.5)
                {
                    _PlayerAnimator.SetFloat("ShotIndex", 1);
                }
            }
            else
            {
                if (_BallPosition > 0f && _BallPosition < 1f)
                {
                    _PlayerAnimator.SetFloat("ShotIndex", 0);
                }
                else if (_BallPosition > 1f && _BallPosition < 1.25f)
                {
                    _PlayerAnimator.SetFloat("ShotIndex", 0.66f);
                }
                else if (_BallPosition > 1.25f && _BallPosition < 1.5)
                {
                    _PlayerAnimator.SetFloat("ShotIndex", 1);
                }
            }
        }
        else
        {
            if (_BallPosition > 0f && _BallPosition < 1f)
            {
                _PlayerAnimator.SetFloat("ShotIndex", 0.5f);
            }
            else if (_BallPosition > 1 && _BallPosition < 1.5)
            {
                _PlayerAnimator.SetFloat("ShotIndex", 1);
            }
        }

    }
}
