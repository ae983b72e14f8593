// Stand-in for the Unity engine: Mathf, Color, Color32, Rect, AnimationCurve, Keyframe, Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan(float f) { return (float)Math.Atan(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta) return target;
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
        /// <summary>
        /// Compares each channel exactly, whereas Unity compares colors as Vector4 values with a
        /// tiny tolerance, so colors that differ only by rounding count as equal there but not
        /// here.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color && this == (Color)o; }
        public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ a.GetHashCode(); }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> mKeys;
        public AnimationCurve(params Keyframe[] keys) { mKeys = new List<Keyframe>(keys); mKeys.Sort((p, q) => p.time.CompareTo(q.time)); }
        // Linear between keys; held flat before the first and after the last.
        public float Evaluate(float time)
        {
            // Unity interpolates with Hermite tangents, which are zero for keys built from time
            // and value, so at a quarter of the way from a 0 key to a 1 key Unity gives 0.156
            // where this gives 0.25.
            if (mKeys.Count == 0) return 0f;
            if (time <= mKeys[0].time) return mKeys[0].value;
            for (int i = 1; i < mKeys.Count; i++)
            {
                Keyframe p = mKeys[i - 1], q = mKeys[i];
                if (time <= q.time)
                    return q.time > p.time ? p.value + (q.value - p.value) * (time - p.time) / (q.time - p.time) : q.value;
            }
            return mKeys[mKeys.Count - 1].value;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so every run yields the same sequence until InitState is called, whereas
        /// Unity seeds its generator differently at each startup.
        /// </summary>
        static System.Random mRandom = new System.Random(1);
        public static void InitState(int seed) { mRandom = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : mRandom.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * mRandom.Next(0, 16777217) / 16777216f; }
    }
}
