/*
 * A singleton plays animations on whichever fielder is active and slides it sideways during a
 * dive. AssignValue must run first: it copies one HorseDetails entry's Animation, palm and side
 * references into the shared fields that the play methods and ColliderStateManager use. A dive
 * sets `_ShiftSpeed`, which Update applies each frame as a sideways move. A coroutine clears it
 * after 1.5 seconds and puts the fielder back at its start. Catch outcomes trigger celebrations,
 * the batter's out reaction and the GameOver state through other singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FielderAnimationHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Start, so it stays null for any caller that runs before then.
    /// </summary>
    public static FielderAnimationHandler m_Instance;

    public Animation _Feilder;
    public bool mb_Animation;
    public float _ShiftSpeed;
    public float _ShiftY = 1f;

    public Transform _Palm;

    public float _ShiftYMul = .65f;
    Vector3 mvPrePosition;

    public Transform _LeftReference, _RightReference;

    public HorseDetails[] _HorseDetails;

    [SerializeField]
    private float mf_AnimationSpeed = 2f;

    public PlayerAnimController _PlayerAnimController;
    // Start is called before the first frame update
    void Start()
    {
        m_Instance = this;

        mvPrePosition = _Feilder.transform.position;

        for (int i = 0; i < _HorseDetails.Length; i++)
        {
            // Start positions per fielder; Reset after a dive returns the fielder here.
            _HorseDetails[i]._PrePosition = _HorseDetails[i]._HorseAnimation.transform.position;
        }

        _ShiftY = 0;
    }

    public void Idle()
    {
        _Feilder["Idle for Fielding"].speed = mf_AnimationSpeed;
        _Feilder.CrossFade("Idle for Fielding");
    }

    public void CatchAnimation1()
    {
        _Feilder["Catch1"].speed = mf_AnimationSpeed;
        _Feilder.Play("Catch1");

    }

    public void CatchAnimation2()
    {
        _Feilder["Catch2"].speed = mf_AnimationSpeed;
        _Feilder.Play("Catch2");
    }

    public void LeftDriveAnimation(Vector3 pBallPosition)
    {
        _Feilder.GetComponent<Fielder>().BeforeAnimationSetFielderAngle();

        _Feilder["Left Dive"].speed = mf_AnimationSpeed;
        _Feilder.Play("Left Dive");
        
        // Negative for a left dive so Update slides the fielder the other way; a ball 3 units from
        // the reference gives -3, a slide of 1.5 units per second.
        _ShiftSpeed = -Vector3.Distance(pBallPosition, _LeftReference.position);
      

        _ShiftY = pBallPosition.y - _LeftReference.position.y;
        _ShiftY = _ShiftY < 0 ? 0 : _ShiftY;
        // The name picks the one-based number for Reset; with any other name no coroutine starts,
        // so the slide continues until a later Reset zeroes `_ShiftSpeed`.
        if (_Feilder.name == "Feilder1")
        {
            StartCoroutine(Reset(1, 1.5f));
        }
        else if (_Feilder.name == "Feilder2")
        {
            StartCoroutine(Reset(2, 1.5f));
        }
        else if (_Feilder.name == "Feilder3")
        {
            StartCoroutine(Reset(3, 1.5f));
        }
        else if (_Feilder.name == "Feilder4")
        {
            StartCoroutine(Reset(4, 1.5f));
        }
    }

    public void RightDriveAnimation(Vector3 pBallPosition)
    {
        _Feilder.GetComponent<Fielder>().BeforeAnimationSetFielderAngle();


        _Feilder["Right Dive"].speed = mf_AnimationSpeed;
        _Feilder.Play("Right Dive");

        _ShiftSpeed = Vector3.Distance(pBallPosition, _RightReference.position);
        

        _ShiftY = pBallPosition.y - _RightReference.position.y;
        _ShiftY = _ShiftY < 0 ? 0 : _ShiftY;


        if (_Feilder.name == "Feilder1")
        {
           StartCoroutine(Reset(1, 1.5f));
        }
        else if (_Feilder.name == "Feilder2")
        {
            StartCoroutine(Reset(2, 1.5f));
        }
        else if (_Feilder.name == "Feilder3")
        {
            StartCoroutine(Reset(3, 1.5f));
        }
        else if (_Feilder.name == "Feilder4")
        {
            StartCoroutine(Reset(4, 1.5f));
        }
    }

    public void ResetAllFielder()
    {
        for (int i = 0; i < _HorseDetails.Length; i++)
        {
            _HorseDetails[i]._HorseAnimation.gameObject.GetComponent<Fielder>().ResetFielder(); 
        }
    }

    public void BallStopAnimation()
    {
        _Feilder.GetComponent<Fielder>().BeforeAnimationSetFielderAngle();

        _Feilder.CrossFade("Ball Stop");
    }

    public void ThrowAnimation()
    {
        _Feilder["Throw"].speed = 1.5f;
        _Feilder.Play("Throw");
        // Idle is invoked by name 1.5 seconds after the throw starts.
        Invoke("Idle", 1.5f);
    }

    public void WalkAnimation(int pValue)
    {
        // pValue is one-based; run playback speed scales with that fielder's move speed, so
        // `_Speed` 4 gives 3.
        _HorseDetails[pValue - 1]._HorseAnimation["Run"].speed = .75f * _HorseDetails[pValue - 1]._HorseAnimation.GetComponent<Fielder>()._Speed;
        _HorseDetails[pValue - 1]._HorseAnimation.CrossFade("Run");
    }

    public void CelebrationAfterCatch()
    {
        _Feilder.CrossFade("After Catch Celebration");
        Debug.Log("GameOver Trigger");
    }

    public void Celebration()
    {
        _Feilder.Play("Celebration");
    }

    public void ReadyForFielding()
    {
        for (int i = 0; i < _HorseDetails.Length; i++)
        {
            // The first two fielders take the ready pose and the rest idle; Random.Range with ints
            // excludes the maximum, so Range(10, 11) is always 10 and the speed 1.
            string pString = i < 2 ? "Ready For Fielding" : "Idle for Fielding";
            _HorseDetails[i]._HorseAnimation[pString].speed = Random.Range(10, 11) / 10f;
            _HorseDetails[i]._HorseAnimation.CrossFade(pString);
        }
    }

    public void Ready()
    {
        // Queued, so the ready pose waits for the current clip, such as a catch, then fades in
        // over one second.
        _Feilder.CrossFadeQueued("Ready For Fielding", 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the active fielder drifts along local x whenever `_ShiftSpeed` is
        // nonzero.
        _Feilder.transform.Translate(.5f * _ShiftSpeed * Time.deltaTime, 0, 0);

    }

    IEnumerator Reset(int pValue, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        _ShiftSpeed = 0;
        _ShiftY = 0;
        
        // Uses pValue - 1, so this coroutine's fielder numbers start at 1 while AssignValue's
        // start at 0.
        _HorseDetails[pValue - 1]._HorseAnimation.transform.position = _HorseDetails[pValue - 1]._PrePosition;

    }

    public void AssignValue(int pValue)
    {
        // pValue is zero-based here; every shared field below is swapped, so later calls act on
        // this fielder.
        mvPrePosition = _HorseDetails[pValue]._PrePosition;
        _Feilder = _HorseDetails[pValue]._HorseAnimation;
        _Palm = _HorseDetails[pValue]._HandReferencePoint;
        _LeftReference = _HorseDetails[pValue]._LeftReference;
        _RightReference = _HorseDetails[pValue]._RightReference;

        for (int i = 0; i < _HorseDetails.Length; i++)
        {
            // Cleared on all fielders first, so only the chosen one keeps `_BallDummyMovement`
            // set.
            _HorseDetails[i]._HorseAnimation.gameObject.GetComponent<Fielder>()._BallDummyMovement = false;
        }

        _HorseDetails[pValue]._HorseAnimation.gameObject.GetComponent<Fielder>()._BallDummyMovement = true;
    }

    public void AnotherFielderAnimation(int pValue)
    {
        // Only indices 0 and 1 are checked, so just the first two fielders can celebrate.
        for(int i = 0; i < 2; i++)
        {
            if(i != pValue)
            {
                _HorseDetails[i]._HorseAnimation.CrossFade("Celebration");
            }
        }
       
        // Goes through the local LoadReviveCanvas, which adds 1.5 seconds in GuiHandler, 3.5 in
        // all.
        Invoke("LoadReviveCanvas", 2f);
        GameManager.mInstance._eGameState = GameManager.eGameState.GameOver;
        ParticlesEffectHandler.Instance.StatsPopUp(false);
    }

    public void AnotherFielderAnimationForCatch(int pValue)
    {
        for (int i = 0; i < 2; i++)
        {
            if (i != pValue)
            {
                // Queued, so the teammate finishes its current clip before celebrating, unlike the
                // immediate crossfade in AnotherFielderAnimation.
                _HorseDetails[i]._HorseAnimation.CrossFadeQueued("Celebration");
            }
        }

        Invoke("LoadReviveCanvas", 2f);
        GameManager.mInstance._eGameState = GameManager.eGameState.GameOver;
        _PlayerAnimController.PlayBatsOutReactAnimation();
        GuiHandler.instance.UpdateOutText();

        ParticlesEffectHandler.Instance.StatsPopUp(false);
        GameHandler.instance.UpdateContinuallySix(false);
        GameHandler.instance.UpdateContinuallyFour(false);
        SoundHandler.instance.OutSound(1);
    }

    void LoadReviveCanvas()
    {
        GuiHandler.instance.Invoke("LoadReviveCanvas", 1.5f);
    }

}
