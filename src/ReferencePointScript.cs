/*
 * Measures a ball's place relative to this box's back-right corner, found from its scale and axes.
 * SetValue stores the ball's x offset and a z offset flipped and scaled by 0.005, so a ball 2
 * units past the corner in z gives -0.01.
 */
using UnityEngine;

public class ReferencePointScript : MonoBehaviour
{

    float mf_xScale, mf_yScale, mf_zScale;
    public float mf_xPosition, mf_yPosition, mf_zPosition;

    public Vector3 _ReferencePosition;

    public Transform _ReferenceObject, _BALL;

    public void SetValue(Transform pBall)
    {
        _BALL = pBall;
        mf_zScale = transform.localScale.z;
        mf_xScale = transform.localScale.x;


        _ReferencePosition = transform.position - (transform.forward * mf_zScale / 2) + (transform.right * mf_xScale / 2);

        mf_xPosition = _BALL.position.x - _ReferencePosition.x;
        mf_zPosition =(_ReferencePosition.z - _BALL.position.z) * .005f;
    }

}
