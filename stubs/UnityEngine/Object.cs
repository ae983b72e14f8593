// Stand-in for the Unity engine: Object (names, Instantiate as a copy of a GameObject tree, Destroy, null when destroyed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int sNextId;
        internal readonly int mId = ++sNextId;
        internal bool mDestroyed;
        string mName;

        public virtual string name { get { return mName; } set { mName = value; } }
        internal virtual bool IsDead { get { return mDestroyed; } }

        static bool Dead(Object o) { return (object)o == null || o.IsDead; }
        public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsDead; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Uses the short type name, as in "Player (GameObject)", whereas Unity prints the
        /// namespace-qualified name, as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if ((object)obj != null) EngineHost.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            // Marks the root of the tree even when given a child, whereas Unity applies this only
            // to root objects and just warns when given a child.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.mKeep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

        // Copies the GameObject tree of original: new objects and components, every instance field copied, references
        // into the copied tree remapped to the copies; then Awake/OnEnable run on the copy if it is active.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // An object outside any GameObject gets a shallow memberwise copy that shares its
            // references, whereas Unity copies its serialized data.
            if (srcGo == null) { Object o = (Object)original.MemberwiseClone(); o.name = original.name + "(Clone)"; return o; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CreateCopies(srcGo, null, map, pairs);
            copy.name = srcGo.name + "(Clone)";
            foreach (var p in pairs)
                if (p.Key is Transform) CopyTransform((Transform)p.Key, (Transform)p.Value, map);
                else CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
            Transform t = copy.transform;
            t.localScale = srcGo.transform.localScale;
            t.position = position ?? srcGo.transform.position;
            t.rotation = rotation ?? srcGo.transform.rotation;
            copy.RefreshTree();
            return (Object)map[original];
        }

        static GameObject CreateCopies(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.mActiveSelf = src.mActiveSelf;
            go.tag = src.tag;
            map[src] = go;
            if (parent != null) go.transform.AttachTo(parent);
            foreach (Component c in src.mComponents)
            {
                Component cc = c is Transform ? go.transform : go.CreateComponent(c.GetType());
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in src.transform.mChildren.ToArray()) CreateCopies(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static void CopyTransform(Transform s, Transform d, Dictionary<object, object> map)
        {
            d.mLocalPosition = s.mLocalPosition; d.mLocalRotation = s.mLocalRotation; d.mLocalScale = s.mLocalScale;
            if (s.GetType() != typeof(Transform)) CopyFields(s, d, s.GetType(), map, 0);
        }

        static readonly HashSet<Type> sEngineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            if (src is Behaviour) ((Behaviour)dst).mEnabled = ((Behaviour)src).mEnabled;
            // Copies every instance field that is not readonly, private and non-serialized ones
            // included, and rebinds delegates; Unity copies only serialized fields, so other
            // fields start at their constructor values there.
            for (Type t = type; t != null && t != typeof(object) && !sEngineBases.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            if (v is Delegate)
            {
                Delegate r = null;
                foreach (Delegate d in ((Delegate)v).GetInvocationList())
                    r = Delegate.Combine(r, d.Target != null && map.TryGetValue(d.Target, out m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
                return r;
            }
            if (depth > 8) return v;
            Type t = v.GetType();
            if (v is Array && t.GetArrayRank() == 1)
            {
                Array a = (Array)v, na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object n = Activator.CreateInstance(t);
                CopyFields(v, n, t, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
