// Stand-in for the Unity engine: the player loop the host drives (scenes, frames, input, end-of-frame Destroy),
// with Time, Application, SceneManager, Input, KeyCode and Debug.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string DataPath = "gamedata";
        public const float FrameTime = 0.02f;

        internal class InvokeEntry { public MonoBehaviour Owner; public string Name; public MethodInfo Method; public float Due, Repeat; }
        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        internal static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<int, Action> sScenes = new Dictionary<int, Action>();
        internal static int sBuilding;
        static int sPendingScene = -1;
        static bool sInStep, sQuitPending;

        // Input: what the host set for the next frame, and what this frame sees.
        internal static Vector3 sMouse, sNextMouse;
        internal static bool sHeld, sWasHeld, sNextHeld;
        internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>(), sNextKeys = new HashSet<KeyCode>();

        public static bool QuitRequested { get; private set; }
        public static IEnumerable<GameObject> AllObjects { get { return sObjects.Where(g => g.IsLive).ToArray(); } }

        public static void RegisterScene(int index, Action build) { sScenes[index] = build; }
        public static GameObject Prefab(GameObject go) { go.mPrefab = true; return go; }
        public static void SetMouse(Vector3 position, bool held) { sNextMouse = position; sNextHeld = held; }
        public static void PressKey(KeyCode key) { sNextKeys.Add(key); }
        public static void ClickLabel(string label) { GUI.QueueClick(label); }
        // Whether a GUI button with this label was drawn in the last frame.
        public static bool LabelDrawn(string label) { return GUI.Drawn(label); }

        public static void Reset()
        {
            // Forgotten objects compare == null, so statics left from an earlier session read as gone.
            foreach (GameObject g in sObjects) { g.mDestroyed = true; foreach (Component c in g.mComponents) c.mDestroyed = true; }
            sObjects.Clear(); sBehaviours.Clear(); sInvokes.Clear(); sCoroutines.Clear(); sDestroys.Clear(); sScenes.Clear();
            sBuilding = 0; sPendingScene = -1; sInStep = sQuitPending = false; QuitRequested = false;
            Time.time = Time.deltaTime = Time.unscaledTime = 0f; Time.frameCount = 0; Time.timeScale = 1f;
            sMouse = sNextMouse = Vector3.zero; sHeld = sWasHeld = sNextHeld = false;
            sKeys.Clear(); sNextKeys.Clear(); GUI.BeginFrame(); GUI.BeginFrame();
            PlayerPrefs.Load();
            Physics.Reset();
        }

        // What Application.LoadLevel does: during a frame it happens at the frame's end.
        public static void LoadScene(int index)
        {
            if (sInStep) { sPendingScene = index; return; }
            Action build;
            if (!sScenes.TryGetValue(index, out build)) { Debug.LogError("Scene with build index " + index + " couldn't be loaded."); return; }
            foreach (GameObject g in sObjects.ToArray()) if (g.transform.parent == null && !g.mKeep) DestroyNow(g);
            sDestroys.RemoveAll(d => d.Key.IsDead);
            sBuilding++;
            try { build(); } finally { sBuilding--; }
            foreach (MonoBehaviour b in sBehaviours.ToArray()) b.Refresh();
        }

        public static void Step()
        {
            if (QuitRequested) return;
            sInStep = true;
            Time.frameCount++;
            Time.unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            sWasHeld = sHeld; sHeld = sNextHeld; sMouse = sNextMouse;
            sKeys.Clear(); sKeys.UnionWith(sNextKeys); sNextKeys.Clear();
            GUI.BeginFrame();
            try
            {
                MonoBehaviour[] list = sBehaviours.ToArray();
                foreach (MonoBehaviour b in list) if (b.mOnEnabled && !b.mStarted && !b.IsDead) { b.mStarted = true; b.Send("Start"); }
                Call(list, "Update");
                // Physics steps once per frame here, after Update, by that frame's deltaTime, and
                // FixedUpdate is never sent; Unity calls FixedUpdate and steps physics on its own
                // fixed timestep before Update.
                Physics.Simulate(Time.deltaTime);
                RunInvokes();
                RunCoroutines(false);
                Call(list, "LateUpdate");
                // OnGUI is sent once per frame here; Unity sends it several times per frame, once
                // for each layout, repaint and input event.
                Call(list, "OnGUI");
                RunCoroutines(true);
                foreach (var d in sDestroys.ToArray())
                    if (d.Value <= Time.time) { sDestroys.Remove(d); DestroyNow(d.Key); }
            }
            finally { sInStep = false; }
            if (sQuitPending) { sQuitPending = false; Quit(); }
            else if (sPendingScene >= 0) { int i = sPendingScene; sPendingScene = -1; LoadScene(i); }
        }

        static void Call(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour b in list) if (b.mOnEnabled && b.mStarted && !b.IsDead) b.Send(message);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in sInvokes.OrderBy(i => i.Due).ToArray())
            {
                if (!sInvokes.Contains(e) || e.Due > Time.time) continue;
                if (e.Owner.IsDead) { sInvokes.Remove(e); continue; }
                if (e.Repeat >= 0f) e.Due += Math.Max(e.Repeat, FrameTime); else sInvokes.Remove(e);
                try { e.Method.Invoke(e.Owner, null); }
                catch (TargetInvocationException x) { Debug.LogError(x.InnerException.ToString()); }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in sCoroutines.ToArray()) if (c.Ready(endOfFrame)) c.Advance();
            sCoroutines.RemoveAll(c => c.Done);
        }

        internal static void ScheduleDestroy(Object obj, float delay) { sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(delay, 0f))); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Component c in go.mComponents.ToArray()) if (!(c is Transform)) DestroyNow(c);
                foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
                go.mDestroyed = go.transform.mDestroyed = true;
                go.transform.AttachTo(null);
                sObjects.Remove(go);
                return;
            }
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            MonoBehaviour b = obj as MonoBehaviour;
            if (b != null)
            {
                if (b.mOnEnabled) { b.mOnEnabled = false; b.Send("OnDisable"); }
                if (b.mAwoken) b.Send("OnDestroy");
                sBehaviours.Remove(b);
                sInvokes.RemoveAll(e => e.Owner == (object)b);
            }
            obj.mDestroyed = true;
            (obj as Component)?.gameObject.mComponents.Remove((Component)obj);
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            if (sInStep) { sQuitPending = true; return; }
            foreach (MonoBehaviour b in sBehaviours.ToArray()) if (b.mAwoken && !b.IsDead && b.gameObject.activeInHierarchy) b.Send("OnApplicationQuit");
            QuitRequested = true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        internal static float unscaledTime { get; set; }
        /// <summary>
        /// This advances by the fixed FrameTime on each Step, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        internal static int frameCount { get; set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Application
    {
        /// <summary>
        /// The value is only stored; each Step still advances time by FrameTime.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static void LoadLevel(int index) { EngineHost.LoadScene(index); }
        public static void Quit() { EngineHost.Quit(); }
        /// <summary>
        /// This only logs the URL; Unity opens it on the device.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    /// <summary>
    /// Only two keys exist here; Unity's KeyCode has a member for every key and button.
    /// </summary>
    public enum KeyCode { Escape = 27, B = 98 }

    public static class Input
    {
        public static Vector3 mousePosition { get { return EngineHost.sMouse; } }
        public static bool GetKeyDown(KeyCode key) { return EngineHost.sKeys.Contains(key); }
        /// <summary>
        /// Only button 0 can ever read as pressed here; Unity reports the other mouse buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.sHeld && !EngineHost.sWasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && EngineHost.sHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !EngineHost.sHeld && EngineHost.sWasHeld; }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always false here; in Unity it is true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
    }
}
