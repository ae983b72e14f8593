/*
 * Draws a spinning marker that shrinks over time and outlines its allowed area as a rectangle on
 * the ground plane. Awake records the full scale, OnEnable restores it, and Update shrinks the
 * marker toward one third of that scale while rotating it. The marker registers with
 * GameEventHandler by object name, and each new event clears its input flag.
 */
using UnityEngine;

#pragma warning disable 0618

public class BowlingTarget : MonoBehaviour, GameEventHandler.GameEventHandlerInterface {

    public float _Sensitivity = 0.1f;
    public bool _Inverted;
    public Rect _Range;

    eGameEvents mGameEvent;
    bool mbInputActive;

    Transform mt_Transform;

    Vector3 mTouchBeganPos = new Vector3(0, 0, 0);
    Vector3 mStartPos = new Vector3(0, 0, 0);
    Vector3 mv_TargetStartScale;
    Vector3 mv_TargetEndScale;

    void Awake() {
        mt_Transform = transform;
        mv_TargetStartScale = mt_Transform.localScale;
        // The shrink target is one third of the starting scale, for example (3,3,3) becomes
        // (1,1,1).
        mv_TargetEndScale = mv_TargetStartScale / 3;
    }

    // Use this for initialization
    void Start() {
        // Divides by screen height so the setting scales with resolution; 0.1 on a 1080-pixel
        // screen becomes about 0.0000926.
        _Sensitivity = 1.0f / Screen.height * _Sensitivity;   // to support hi-res screens
        GameEventHandler.Instance.RegisterForEvents(gameObject.name, this);
    }

    void OnEnable() {
        // Restoring full scale here makes each activation start the shrink again.
        mt_Transform.localScale = mv_TargetStartScale;
    }

    void OnDisable() {
    }

    // Update is called once per frame
    void Update() {
        // The scale moves 0.2 units per second in vector length, so going from (3,3,3) to (1,1,1)
        // takes about 17 seconds.
        mt_Transform.localScale = Vector3.MoveTowards(mt_Transform.localScale, mv_TargetEndScale, 0.2f * Time.deltaTime);
        mt_Transform.Rotate(0, 0, 50.0f * Time.deltaTime);
    }

    Vector3 CheckRange(Vector3 tPos) {
        // The Rect's x and width map to world x, and its y and height map to world z.
        tPos.x = Mathf.Clamp(tPos.x, _Range.x, _Range.x + _Range.width);
        tPos.z = Mathf.Clamp(tPos.z, _Range.y, _Range.y + _Range.height);

        return tPos;
    }

    void OnDrawGizmos() {
        
        Vector3 tP1 = new Vector3(_Range.x, 0, _Range.y);
        Vector3 tP2 = new Vector3(_Range.x, 0, _Range.y + _Range.height);
        Vector3 tP3 = new Vector3(_Range.x + _Range.width, 0, _Range.y + _Range.height);
        Vector3 tP4 = new Vector3(_Range.x + _Range.width, 0, _Range.y);

        Gizmos.color = Color.red;
        Gizmos.DrawLine(tP1, tP2);
        Gizmos.DrawLine(tP2, tP3);
        Gizmos.DrawLine(tP3, tP4);
        Gizmos.DrawLine(tP4, tP1);
    }

    void GameEventHandler.GameEventHandlerInterface.OnEventReceived(eGameEvents pEvent) {
        // Only a change of event clears mbInputActive; receiving the same event again does
        // nothing.
        if(mGameEvent != pEvent) {
            mGameEvent = pEvent;
            mbInputActive = false;
        }
    }
}
