// Stand-in for the Unity engine: Screen, SystemInfo, Social, Gizmos, GUI, WWW, WWWForm, Ray, RaycastHit and the
// UnityEngine.Networking namespace.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string deviceName { get { return Environment.MachineName; } }
    }

    public class LocalUser
    {
        // Set by the game-services stand-in on sign-in.
        public string userName { get; internal set; } = "";
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class GUI
    {
        static HashSet<string> sQueued = new HashSet<string>(), sThisFrame = new HashSet<string>(), sDrawn = new HashSet<string>();

        internal static void QueueClick(string label) { sQueued.Add(label); }
        // Called by EngineHost at the start of each frame: labels clicked for this frame; none drawn yet.
        internal static void BeginFrame() { sThisFrame = sQueued; sQueued = new HashSet<string>(); sDrawn.Clear(); }
        internal static bool Drawn(string label) { return sDrawn.Contains(label); }

        public static void Label(Rect position, Texture image) { }
        public static bool RepeatButton(Rect position, string text) { sDrawn.Add(text); return sThisFrame.Contains(text); }
    }

    public class WWW
    {
        public WWW(string url) { }
        // No network here: every request is done at once with nothing received.
        public bool isDone { get { return true; } }
        public void LoadImageIntoTexture(Texture2D texture) { }
        // Nothing was downloaded, so there is nothing to release.
        public void Dispose() { }
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, byte[]> BinaryData = new Dictionary<string, byte[]>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { BinaryData[fieldName] = contents; }
    }

    public struct Ray { }
    public struct RaycastHit { }
}

namespace UnityEngine.Networking
{
    // Only named by `using`; no request is ever made.
    public class UnityWebRequest { }
}
