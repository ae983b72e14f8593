/*
 * Runs each listed particle object through a timed grow-then-vanish loop, and freezes the whole
 * loop while GameHandler's state is Pause. Each ParticleChildSlugFest keeps its own timer and
 * settings; _ValueSet is parallel scratch storage, so it needs at least as many entries as
 * _ParticleChild.
 */
using UnityEngine;
namespace Slugfest
{
    [System.Serializable]
    public class ParticleChildSlugFest
    {
        public Transform _ParticleObject;
        [HideInInspector]
        public float mf_Time;
        public float _speed = 1;
        public float _TimeForActive = 10;
        public float _TimeForDeactive = 2;
    }

    public class CameraParticlesParent : MonoBehaviour
    {
        public ParticleChildSlugFest[] _ParticleChild;

        public Vector3[] _ValueSet;

        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < _ParticleChild.Length; i++)
            {
                _ParticleChild[i].mf_Time = Time.time;
            }
        }

        // Update is called once per frame
        void Update()
        {

            if (GameHandler.instance._eGameState == eGameState.Pause)
            {
                return;
            }
            for (int i = 0; i < _ParticleChild.Length; i++)
            {
                // With the defaults, an object waits 10 s, then grows by _speed every frame for 2
                // s, then drops to zero scale and restarts its timer; because the growth is per
                // frame, it depends on frame rate.
                if ((Time.time - _ParticleChild[i].mf_Time) > _ParticleChild[i]._TimeForActive)
                {
                    // Vector3.Set changes the array element in place, since array elements are
                    // variables; giving it to localScale then copies the value.
                    _ValueSet[i].Set(_ParticleChild[i]._ParticleObject.localScale.x + _ParticleChild[i]._speed, _ParticleChild[i]._ParticleObject.localScale.y + _ParticleChild[i]._speed, _ParticleChild[i]._ParticleObject.localScale.z + _ParticleChild[i]._speed);
                    _ParticleChild[i]._ParticleObject.localScale = _ValueSet[i];
                    if ((Time.time - _ParticleChild[i].mf_Time) > _ParticleChild[i]._TimeForActive + _ParticleChild[i]._TimeForDeactive)
                    {
                        _ParticleChild[i]._ParticleObject.localScale = Vector3.zero;
                        _ParticleChild[i].mf_Time = Time.time;
                    }
                }
            }
        }

    }
}
