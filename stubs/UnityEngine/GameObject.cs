// A stand-in for Unity, written from the game's calls: an object of the scene with its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Any tag string is accepted, and FindGameObjectsWithTag gives an empty array for a tag that
    /// no object has. Unity throws a UnityException when a tag that is not defined in the project
    /// is set or searched for.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isAsset;      // a prefab: kept out of the scene, gets no messages
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            Attach(new Transform());
            if (register) EngineLoop.Register(this);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return tagName; } set { tagName = value; } }

        public bool activeSelf { get { return activeFlag; } }
        // Active itself and all its parents, whether in the scene or a prefab.
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    if (!t.owner.activeFlag) return false;
                return true;
            }
        }
        public bool activeInHierarchy { get { return !isAsset && !destroyed && ActiveChain; } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            EngineLoop.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform)
            {
                ((Transform)c).TakeOver(transform);
                return c;
            }
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) mb.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (includeInactive || ActiveChain) Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> found)
        {
            foreach (Component c in g.components)
                if (c is T) found.Add((T)(object)c);
            foreach (Transform child in g.transform.children)
                if (includeInactive || child.owner.activeFlag) Collect(child.owner, includeInactive, found);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                if (!t.owner.ActiveChain) continue;
                T c = t.owner.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // An active object of the loaded scene by name, or by a path of names such as "Canvas/Panel".
        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject g in EngineLoop.Objects)
            {
                if (!g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
                Transform t = g.transform;
                int i = path.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentT;
                    if (t == null || t.owner.name != path[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.parentT == null)) return g;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in EngineLoop.Objects)
                if (g.activeInHierarchy && g.tagName == tag) found.Add(g);
            return found.ToArray();
        }
    }
}
