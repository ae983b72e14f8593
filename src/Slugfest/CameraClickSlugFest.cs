/*
 * Single-object form of the same loop: after _TimeForActive seconds the scale grows by _speed each
 * frame, and after _TimeForDeactive more seconds it drops to zero and the timer restarts. This
 * version does not check for pause.
 */
using UnityEngine;

namespace Slugfest
{
    public class CameraClickSlugFest : MonoBehaviour
    {
        float mf_Time;
        public float _speed = 1;
        public float _TimeForActive = 10;
        public float _TimeForDeactive = 2;

        Transform _transform;
        // Use this for initialization
        void Start()
        {
            _transform = transform;
            mf_Time = Time.time;
        }

        // Update is called once per frame
        void Update()
        {
            if ((Time.time - mf_Time) > _TimeForActive)
            {
                _transform.localScale = new Vector3(_transform.localScale.x + _speed, _transform.localScale.y + _speed, _transform.localScale.z + _speed);
                if ((Time.time - mf_Time) > _TimeForActive + _TimeForDeactive)
                {
                    _transform.localScale = Vector3.zero;
                    mf_Time = Time.time;
                }
            }
        }
    }
}
