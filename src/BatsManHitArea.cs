/*
 * Scores how well the ball lines up with the batsman's hit zone along the batsman's forward axis.
 * A shot type picks an array of hit areas, and GetHitAreaBlend selects or interpolates one of them
 * into _CurrentHitArea. Each frame, Update samples the ball and runs OnHitBall, which stores the
 * ball's offset in the batsman's local space. CheckPrecision turns that offset into a value from 0
 * to 1 inside the zone, or -1 outside it.
 */
using UnityEngine;
using System;
public class BatsManHitArea : MonoBehaviour {

    public HitArea[] _CurrentHitAreaSet;
    public HitArea _CurrentHitArea;
    public HitAreaForType [] _HitAreaForType = new HitAreaForType[0];

    public Transform _Ball;
    public Transform _Pitch;

    public float _MinimumBallSpeed = 10f;

    Vector3 mBallPredictedPosition = new Vector3(0f, 0f, 0f);
    private GameObject _BallPredictObj;


    Transform mTransform;

    void Awake()
    {
        mTransform = this.transform;
        SetShotType("Hit Position");
    }


    /// <summary>
    /// The last matching entry wins. With no match the set stays null, and GetHitAreaBlend reads
    /// its Length, so pick a type that exists before blending.
    /// </summary>
    public void SetShotType(string pShotType)
    {
        _CurrentHitAreaSet = null;
        for(int i=0;i< _HitAreaForType.Length;i++)
        {
            if(_HitAreaForType[i]._ShotType == pShotType)
            {
                _CurrentHitAreaSet = _HitAreaForType[i]._HitAreaSet;
            }
        }
    }


    /// <summary>
    /// tDuration is not used; the prediction is simply the ball's current position.
    /// </summary>
    void GetBallPositionAfterDuration(float tDuration)
    {
        if (_Ball != null)
        {
            mBallPredictedPosition = _Ball.position;

        }
    }

    // Update is called once per frame
    void Update()
    {
        GetBallPositionAfterDuration(_CurrentHitArea._PredictTime);
        // A point below the ground is mirrored above it, e.g. y -0.2 becomes 0.2.
        if (mBallPredictedPosition.y < 0f)
            mBallPredictedPosition.y *= -1f;

            if (_Ball != null)
            {
                OnHitBall();
            }
      
    }

    /// <summary>
    /// Stores the offset from ball to batsman in the batsman's local axes, then scores it. The
    /// conversion uses direction only, so scale is ignored.
    /// </summary>
    public float OnHitBall()
    {
        tRelativePosDiff = mTransform.position - mBallPredictedPosition;
        tRelativePosDiff = mTransform.InverseTransformDirection(tRelativePosDiff);
        return CheckPrecision(tRelativePosDiff);
    }

    Vector3 tRelativePosDiff;

    /// <summary>
    /// Re-scores the stored offset using the ball velocity and Time.deltaTime current at the moment
    /// of reading, not those of the OnHitBall call.
    /// </summary>
    public float ResultantPrecision
    {
        get
        {
            return CheckPrecision(tRelativePosDiff);
        }
    }

    [Range(0f, 1f)]
    public float _Blend;
    private float tBlend2;
    /// <summary>
    /// Only local z counts. Ball speed toward the batsman beyond _MinimumBallSpeed pushes the zone
    /// back by one frame's travel. The shift cancels in MaxSize, which always equals
    /// _HitDimension.z. Example: centre z 1, depth 2, excess speed 5 and deltaTime 0.02 give MinZ
    /// -0.1. A ball at z 0.9 then sits 1.0 into 2, i.e. 45 degrees, giving sin 45 = 0.707. With no
    /// ball the result is 0.
    /// </summary>
    float CheckPrecision(Vector3 tBallRelativePos)
    {
        if (_Ball != null)
        {
            tBallRelativePos *= -1f;
            float tPrecision = 1;

            Vector3 tBallVelocity = _Ball.GetComponent<Rigidbody>().velocity;
            // With a non-negative minimum, a ball moving away or sideways gets no shift, since its
            // dot product is not above the minimum.
            float tBallSpeed = Vector3.Dot(tBallVelocity, mTransform.forward * -1f);
            if (tBallSpeed > _MinimumBallSpeed)
                tBallSpeed -= _MinimumBallSpeed;
            else
                tBallSpeed = 0f;

            float MaxZ = _CurrentHitArea._HitPosition.z + _CurrentHitArea._HitDimension.z / 2f - tBallSpeed * Time.deltaTime;
            float MinZ = _CurrentHitArea._HitPosition.z - _CurrentHitArea._HitDimension.z / 2f - tBallSpeed * Time.deltaTime;
            float MaxSize = MaxZ-MinZ;

            tBallRelativePos.z = tBallRelativePos.z - MinZ;

            if (tBallRelativePos.z < 0f)
            {
                tPrecision = -1;
            }
            else if (tBallRelativePos.z > MaxSize)
            {
                tPrecision = -1;
            }
            else
            {
                tPrecision = tBallRelativePos.z / MaxSize;
                tPrecision *= 90;
                tPrecision = Mathf.Sin(Mathf.Deg2Rad * tPrecision);
            }
            return tPrecision;
        }
        return 0f;
    }

    /// <summary>
    /// Normalises pBlendValue into pRange and scales it to a fractional index into the set. With
    /// three areas and range 0..1, a value of 0.5 gives index 1.5, halfway between areas 1 and 2. A
    /// value of 0.75 gives 2.25, whose ceiling 3 clamps to 2, so area 2 is used unchanged. An empty
    /// set changes nothing.
    /// </summary>
    public void GetHitAreaBlend(float pBlendValue, Vector2 pRange)
    {
        _Blend = pBlendValue;
        float Min = pRange.x;
        float Max = pRange.y;
        float Len = Max - Min;
        float tBlendNorm = (pBlendValue - Min) / Len;
        HitArea tHitArea;
        if (_CurrentHitAreaSet.Length == 1)
        {
            _CurrentHitArea = _CurrentHitAreaSet[0];
        }
        else if (_CurrentHitAreaSet.Length > 1)
        {
            float tFloatIndex = tBlendNorm * _CurrentHitAreaSet.Length;
            int tIndexTop = (int)Mathf.Ceil(tFloatIndex);
            int tIndexBottom = (int)Mathf.Floor(tFloatIndex);
            if (tIndexTop < 0)
                tIndexTop = 0;
            if (tIndexTop >= _CurrentHitAreaSet.Length)
                tIndexTop = _CurrentHitAreaSet.Length - 1;
            if (tIndexBottom < 0)
                tIndexBottom = 0;
            if (tIndexBottom >= _CurrentHitAreaSet.Length)
                tIndexBottom = _CurrentHitAreaSet.Length - 1;

            if (tIndexTop == tIndexBottom)
            {
                tHitArea = _CurrentHitAreaSet[tIndexTop];
            }
            else
            {
                tHitArea = new HitArea();
                float tBlendIndex = (tFloatIndex - tIndexBottom);

                HitArea tHitAreaTop = _CurrentHitAreaSet[tIndexTop];
                HitArea tHitAreaBottom = _CurrentHitAreaSet[tIndexBottom];

                Vector3 v3Pos = tHitAreaTop._HitPosition - tHitAreaBottom._HitPosition;
                Vector3 v3Dim = tHitAreaTop._HitDimension - tHitAreaBottom._HitDimension;
                float fPredictTime = tHitAreaTop._PredictTime - tHitAreaBottom._PredictTime;

                // Interpolation uses the fraction between the two chosen areas.
                tHitArea._HitPosition = tHitAreaBottom._HitPosition + v3Pos * tBlendIndex;
                tHitArea._HitDimension = tHitAreaBottom._HitDimension + v3Dim * tBlendIndex;
                tHitArea._PredictTime = tHitAreaBottom._PredictTime + fPredictTime * tBlendIndex;
            }
            _CurrentHitArea = tHitArea;
        }
    }

    /// <summary>
    /// When the object is selected in the editor, draws the sampled ball as a yellow sphere and the
    /// current hit area as a blue box, shifted back as in CheckPrecision.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (mTransform != null&&_Ball!=null)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(mBallPredictedPosition, 0.3f);
            Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
            Vector3 tBallVelocity = _Ball.GetComponent<Rigidbody>().velocity;
            float tBallSpeed = Vector3.Dot(tBallVelocity, mTransform.forward * -1f);
            if (tBallSpeed > _MinimumBallSpeed)
                tBallSpeed -= _MinimumBallSpeed;
            else
                tBallSpeed = 0f;
            Gizmos.color = new Color(0f, 0f, 1f, 0.5f);

            Vector3 tDrawPoint = _CurrentHitArea._HitPosition;
            tDrawPoint.z = tDrawPoint.z - tBallSpeed * Time.deltaTime;
            Gizmos.DrawCube(mTransform.position + mTransform.rotation * tDrawPoint, _CurrentHitArea._HitDimension);
        }

    }
}
