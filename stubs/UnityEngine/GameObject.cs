// Stand-in for the Unity engine: GameObject (components, activation, tags, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true, mKeep, mPrefab;
        Transform mTransform;

        public GameObject() : this("New Game Object") { }
        // As in Unity, typeof(RectTransform) among the components makes the object's transform a RectTransform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            mTransform = (Transform)CreateComponent(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            EngineHost.sObjects.Add(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public string tag { get; set; }
        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy { get { return mActiveSelf && !mDestroyed && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); } }
        // A prefab template, or anything under one: no lifecycle, never found.
        internal bool IsPrefab { get { return mPrefab || (mTransform.parent != null && mTransform.parent.gameObject.IsPrefab); } }
        internal bool IsLive { get { return !mDestroyed && !IsPrefab; } }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            mActiveSelf = value;
            RefreshTree();
        }

        internal Component CreateComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            if (c is MonoBehaviour) EngineHost.sBehaviours.Add((MonoBehaviour)c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // Nothing stops a duplicate here, so adding a Transform creates a second one, whereas
            // Unity refuses a second Transform, logs an error and returns null.
            Component c = CreateComponent(type);
            (c as Behaviour)?.Refresh();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents) if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)FindInChildren(typeof(T)); }
        Component FindInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in mTransform.mChildren)
                if ((c = child.gameObject.FindInChildren(type)) != null) return c;
            return null;
        }

        /// <summary>
        /// Compares the whole name only, so a name containing '/' is not followed as a path through
        /// the hierarchy, while Unity's GameObject.Find treats '/' as a path separator.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in EngineHost.AllObjects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        // Runs the activation lifecycle (Awake, OnEnable, OnDisable) of every behaviour in this tree.
        internal void RefreshTree()
        {
            foreach (Component c in mComponents.ToArray()) (c as Behaviour)?.Refresh();
            foreach (Transform child in mTransform.mChildren.ToArray()) child.gameObject.RefreshTree();
        }
    }
}
