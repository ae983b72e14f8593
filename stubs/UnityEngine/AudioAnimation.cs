// Stand-in for the Unity engine: AudioClip, AudioSource, AudioListener, Animator, Animation, AnimationState; no
// sound and no playback, only what is asked is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// This only logs; Unity spawns a temporary object at the position to play the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Debug.Log("PlayClipAtPoint " + ((object)clip == null ? "null" : clip.name) + " volume " + volume * AudioListener.volume);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> mInts = new Dictionary<string, int>();
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();

        public void Play(string stateName) { }
        public int GetInteger(string name) { int v; return mInts.TryGetValue(name, out v) ? v : 0; }
        public void SetInteger(string name, int value) { mInts[name] = value; }
        public float GetFloat(string name) { float v; return mFloats.TryGetValue(name, out v) ? v : 0f; }
        public void SetFloat(string name, float value) { mFloats[name] = value; }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

        /// <summary>
        /// An unknown name gets a fresh state here, while Unity returns null for a name with no
        /// clip.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!mStates.TryGetValue(name, out s)) mStates[name] = s = new AnimationState();
                return s;
            }
        }
        public void Play(string animation) { }
        public void CrossFade(string animation) { }
        public void CrossFadeQueued(string animation, float fadeLength = 0.3f) { }
    }
}
