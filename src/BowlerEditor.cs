using System;
using UnityEngine;

/// <summary>
/// Beside BowlerHandler: the bowlers who take turns, one per over, and the pitch points of each
/// level (_Mode 0 Easy, 1 Medium, 2 Difficult, as TestingEditorHandler.eLevelType) that EditorScript
/// lays out. Each delivery pitches on one of the points of the level and bowler type.
/// </summary>
public class BowlerEditor : MonoBehaviour {

    public static BowlerEditor Instance;
    public static BowlerEditor mInstance;

    public Mode[] _Mode = new Mode[3];
    public Bowler[] _Bowlers = new Bowler[0];
    public Bowler _SelectedBowler;

    // Index of the pitch point of the current delivery, shown on the gameplay screen.
    public int _iRandomCount;

    // Release angles handed to BowlerHandler._FBallSpeed: below the horizontal a ball is faster.
    public float _fPaceBallSpeed = -4f;
    public float _fSpinBallSpeed = 4f;

    int miNextBowler;
    int miMode;

    [Serializable]
    public class Mode
    {
        public PitchPoint[] _PaceBowler = new PitchPoint[0];
        public SpinPitchPoint[] _SpinBowler = new SpinPitchPoint[0];
    }

    [Serializable]
    public class PitchPoint
    {
        public Vector3 _V3PitchPosition;
    }

    [Serializable]
    public class SpinPitchPoint
    {
        public PitchPoint _OffSpin = new PitchPoint();
        public PitchPoint _LegSpin = new PitchPoint();
    }

    [Serializable]
    public class Bowler
    {
        public string _BowlerName;
        public eHandedPlayer _eHandedPlayer;
        public eBowlerType _eBowlerType;
    }

    void Awake()
    {
        Instance = this;
        mInstance = this;
        _SelectedBowler = _Bowlers[0];
    }

    /// <summary>
    /// The bowlers take turns in the order of _Bowlers.
    /// </summary>
    public void UpdateNewBowlerDetails()
    {
        _SelectedBowler = _Bowlers[miNextBowler];
        miNextBowler = (miNextBowler + 1) % _Bowlers.Length;
    }

    /// <summary>
    /// Readies the selected bowler for the level of TestingEditorHandler: his run-up and the speed
    /// of his deliveries.
    /// </summary>
    public void ChangeBowlerAnimation()
    {
        miMode = (int)TestingEditorHandler.Instance._eLevelType;
        BowlerHandler lBowler = GetComponent<BowlerHandler>();
        if (_SelectedBowler._eBowlerType == eBowlerType.Fast)
        {
            lBowler._FBallSpeed = _fPaceBallSpeed;
            lBowler._BowlerAnimator.SetInteger("BowlerType", 0);
        }
        else
        {
            lBowler._FBallSpeed = _fSpinBallSpeed;
            lBowler._BowlerAnimator.SetInteger("BowlerType", 1);
        }
    }

    /// <summary>
    /// One of the pitch points of the level for the selected bowler's type, picked at random.
    /// </summary>
    public Vector3 GetPitchPosition()
    {
        Mode lMode = _Mode[miMode];
        switch (_SelectedBowler._eBowlerType)
        {
            case eBowlerType.OffSpinner:
                _iRandomCount = UnityEngine.Random.Range(0, lMode._SpinBowler.Length);
                return lMode._SpinBowler[_iRandomCount]._OffSpin._V3PitchPosition;
            case eBowlerType.LegSpinner:
                _iRandomCount = UnityEngine.Random.Range(0, lMode._SpinBowler.Length);
                return lMode._SpinBowler[_iRandomCount]._LegSpin._V3PitchPosition;
            default:
                _iRandomCount = UnityEngine.Random.Range(0, lMode._PaceBowler.Length);
                return lMode._PaceBowler[_iRandomCount]._V3PitchPosition;
        }
    }

    /// <summary>
    /// At an over's end (BallHandler invokes it by name): the next bowler's details, unless the
    /// game is over. The tutorial is that one over: in the Tutorials scene its finish screen.
    /// </summary>
    public void ChangeBowler()
    {
        if (GameManager.mInstance._eGameState != GameManager.eGameState.GameOver)
        {
            if (GameSceneManager.Instance._eCurrentScene == GameSceneManager.eCurrentScene.Tutorials)
                GuiHandler.instance.TutorialsFinishCanvas();
            else
                GuiHandler.instance.LoadBowlerDetailsCanvas();
        }
    }
}
