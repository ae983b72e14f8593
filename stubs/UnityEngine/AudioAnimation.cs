// Stand-in for the Unity engine: AudioClip, AudioSource, AudioListener, Animator, Animation, AnimationState; no
// sound and no playback, only what is asked is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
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
        public float speed = 1f;
        // The state last asked for with Play.
        public string PlayedState;
        readonly Dictionary<string, int> mInts = new Dictionary<string, int>();
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();

        public void Play(string stateName) { PlayedState = stateName; }
        public int GetInteger(string name) { int v; return mInts.TryGetValue(name, out v) ? v : 0; }
        public void SetInteger(string name, int value) { mInts[name] = value; }
        public float GetFloat(string name) { float v; return mFloats.TryGetValue(name, out v) ? v : 0f; }
        public void SetFloat(string name, float value) { mFloats[name] = value; }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        // The clip last asked for with Play, CrossFade or CrossFadeQueued.
        public string PlayedClip;
        readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!mStates.TryGetValue(name, out s)) mStates[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool Play(string animation) { PlayedClip = animation; return true; }
        public void CrossFade(string animation) { PlayedClip = animation; }
        public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f) { PlayedClip = animation; return this[animation]; }
    }
}
