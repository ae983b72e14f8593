// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (lifecycle by reflection, Invoke, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;
        /// <summary>
        /// Unity throws MissingReferenceException here once the component is destroyed; these
        /// members keep answering from the stored game object.
        /// </summary>
        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
        public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
        internal override bool IsDead { get { return mDestroyed || mGameObject.mDestroyed; } }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;
        public bool enabled { get { return mEnabled; } set { if (mEnabled != value) { mEnabled = value; Refresh(); } } }
        public bool isActiveAndEnabled { get { return mEnabled && mGameObject.activeInHierarchy; } }
        internal virtual void Refresh() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mOnEnabled, mStarted;

        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            MethodInfo m;
            if (sMethods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && (m == null || c.GetParameters().Length > m.GetParameters().Length)) m = c;
            return sMethods[key] = m;
        }

        // Calls the script's method of that name if it declares one; an exception is logged and play goes on.
        internal object Send(string name, params object[] args)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return null;
            int n = m.GetParameters().Length;
            if (n > args.Length) return null;
            try { return m.Invoke(this, n == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return null; }
        }

        internal override void Refresh()
        {
            if (EngineHost.sBuilding > 0 || IsDead || mGameObject.IsPrefab) return;
            bool active = mGameObject.activeInHierarchy;
            if (!active) foreach (Coroutine c in EngineHost.sCoroutines) if (c.Owner == (object)this) c.Done = true;
            // As in Unity, a script is told OnApplicationPause(false) while it initializes, just after Awake.
            if (active && !mAwoken) { mAwoken = true; Send("Awake"); if (IsDead) return; Send("OnApplicationPause", false); }
            bool want = active && mEnabled;
            if (want && !mOnEnabled) { mOnEnabled = true; Send("OnEnable"); }
            else if (!want && mOnEnabled) { mOnEnabled = false; Send("OnDisable"); }
        }

        public void Invoke(string methodName, float time) { AddInvoke(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { AddInvoke(methodName, time, repeatRate); }
        void AddInvoke(string methodName, float time, float repeat)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null || m.GetParameters().Length > 0) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
            EngineHost.sInvokes.Add(new EngineHost.InvokeEntry { Owner = this, Name = methodName, Method = m, Due = Time.time + time, Repeat = repeat });
        }
        public void CancelInvoke() { EngineHost.sInvokes.RemoveAll(e => e.Owner == (object)this); }
        public void CancelInvoke(string methodName) { EngineHost.sInvokes.RemoveAll(e => e.Owner == (object)this && e.Name == methodName); }
        public bool IsInvoking(string methodName) { return EngineHost.sInvokes.Exists(e => e.Owner == (object)this && e.Name == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!mGameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
            var c = new Coroutine(this, routine);
            c.Advance();
            if (!c.Done) EngineHost.sCoroutines.Add(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float mSeconds; public WaitForSeconds(float seconds) { mSeconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal bool Done, AtEndOfFrame;
        float mDue;
        int mFrame;
        Coroutine mWaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            mStack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (Done) return false;
            if (Owner.IsDead || !Owner.gameObject.activeInHierarchy) { Done = true; return false; }
            if (AtEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (mWaitFor != null) return mWaitFor.Done;
            return Time.frameCount >= mFrame && Time.time >= mDue;
        }

        internal void Advance()
        {
            AtEndOfFrame = false; mWaitFor = null; mDue = 0f; mFrame = Time.frameCount + 1;
            while (mStack.Count > 0 && !Done)
            {
                IEnumerator e = mStack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogError(ex.ToString()); Done = true; return; }
                if (!moved) { mStack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator) { mStack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) { mDue = Time.time + ((WaitForSeconds)y).mSeconds; mFrame = 0; }
                else if (y is WaitForEndOfFrame) AtEndOfFrame = true;
                else if (y is Coroutine) mWaitFor = (Coroutine)y;
                return;
            }
            Done = true;
        }
    }
}
