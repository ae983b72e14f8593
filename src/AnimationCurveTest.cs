/*
 * Drives a pop-up object in one of three modes chosen by _ePopUp. None shows a score or OUT label
 * that tracks its parent. RotateOnly keeps its starting offset from the parent while spinning.
 * MoveAndRotate scales along animation curves, spins, spawns _Particles after 0.4 seconds and
 * destroys itself after 3.
 */
using UnityEngine;

public class AnimationCurveTest : MonoBehaviour
{
    public AnimationCurve curve;
    public AnimationCurve curveY;
    public AnimationCurve curveReverse;
    public AnimationCurve curveYReverse;
    public AnimationCurve _Scale;

    float Test;
    public Vector3 _NewPosition;
    public Vector3 _OldPosition;

    public eAnimationType _eAnimationType;
    float mf_TimeInterval;
    private Vector3 mv_Dir;
    public TextMesh _Score;
    public TrailRenderer[] _TrailRenderer;

    public enum ePopType {Score,ForOut };
    public ePopType _ePopType;
    public float _Speed = 10;
    Transform mt_Transform;
    private Vector3 mVPosition;
    public enum ePopUp { MoveAndRotate,RotateOnly,None}
    public ePopUp _ePopUp;

    public Transform[] _Particles;
    void Start()
    {
        mt_Transform = transform;
        _OldPosition = mt_Transform.position;
        if (_ePopUp== ePopUp.None)
        {
            // The offset to the parent is captured once, so later parent moves carry the label
            // along at the same distance.
            mv_Dir = mt_Transform.position - mt_Transform.parent.position;
            switch (_ePopType)
            {
                case ePopType.Score:
                    switch (GameSceneManager.Instance._eCurrentScene)
                    {
                        case GameSceneManager.eCurrentScene.Game:
                            _Score.text = GameHandler.instance._iBallScore.ToString();
                            break;
                        case GameSceneManager.eCurrentScene.Tutorials:
                            // The tutorial scene shows a fixed 6 instead of reading the ball
                            // score.
                            _Score.text = "6";
                            break;
                    }
                    // Clears GameHandler's ball score right after it is shown, so the pop-up must
                    // be created after that score is set.
                    GameHandler.instance._iBallScore = 0;
                    GameHandler.instance._iBallScorePopUp = 0;
                    break;
                case ePopType.ForOut:
                    _Score.text = "OUT";
                    break;
            }
        }
        else if (_ePopUp == ePopUp.RotateOnly)
        {
            mv_Dir = mt_Transform.position - mt_Transform.parent.position;
        }
        else
        {
            Destroy(gameObject, 3);
            Invoke("BoudryEffect", 0.4f);
        }
    }
    void Update()
    {
        if (_ePopUp == ePopUp.None)
        {
            // Shifted 2 units along world negative Z from the stored offset each frame; rotation
            // is reset so the label does not take on the parent's turn.
            mt_Transform.position = mv_Dir + mt_Transform.parent.position- (2 * Vector3.forward);
            mt_Transform.eulerAngles = Vector3.zero;
        }
        else if (_ePopUp == ePopUp.MoveAndRotate)
        {
            // Curve time runs at half speed, so after 2 seconds the curves are sampled at 1.0.
            mf_TimeInterval += 0.5f * Time.deltaTime;
            // Each axis steps toward the _Scale value by at most the curve (x) or curveY (y) value
            // for that time; z is held at 1.
            mVPosition.Set(Mathf.MoveTowards(mt_Transform.localScale.x, _Scale.Evaluate(mf_TimeInterval), curve.Evaluate(mf_TimeInterval)), Mathf.MoveTowards(mt_Transform.localScale.y, _Scale.Evaluate(mf_TimeInterval), curveY.Evaluate(mf_TimeInterval)), 1);
            mt_Transform.localScale = mVPosition;
            mt_Transform.Rotate(0, 0, _Speed * Time.deltaTime);
        }
        else
        {
            mt_Transform.position = mv_Dir + mt_Transform.parent.position;
            mt_Transform.Rotate(0, 0, _Speed * Time.deltaTime);
        }


    }
    void ChangeStates()
    {

    }
    void Destroy()
    {
        Destroy(gameObject);
    }
    void BoudryEffect()
    {
        if (_Particles.Length>0)
        {
            for (int i = 0; i < _Particles.Length; i++)
            {
                // Each prefab spawns at the same fixed offset from the pop-up with no rotation; an
                // empty array spawns nothing.
                Instantiate(_Particles[i], mt_Transform.position + new Vector3(0.3f, 12.5f, 50), Quaternion.identity);
            }
        }
    }
}
