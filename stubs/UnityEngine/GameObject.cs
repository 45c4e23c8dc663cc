// A plain stand-in for UnityEngine.GameObject: components, activation, lookup by name and tag, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool mActive = true;
        internal bool live;      // in the running world (not a Resources template, not destroyed)
        internal bool template;  // part of a template loaded by Resources
        internal bool keep;      // DontDestroyOnLoad
        string mTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            transform = (Transform)AddRaw(typeof(Transform));
            if (register) Engine.Register(this, false);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get { return mTag; } set { mTag = value ?? "Untagged"; } }
        public int layer { get; set; }
        public bool activeSelf { get { return mActive && !(template && transform.parent == null); } }
        public bool activeInHierarchy { get { return live && !destroyed && ActiveChain; } }
        internal bool ActiveChain { get { return mActive && (transform.parent == null || transform.parent.gameObject.ActiveChain); } }
        public bool CompareTag(string tag) { return mTag == tag; }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            bool was = activeInHierarchy;
            mActive = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.Propagate(this, now);
        }

        internal Component AddRaw(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            Component c = AddRaw(componentType);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
        public T[] GetComponents<T>() { return components.Where(c => c is T).Cast<T>().ToArray(); }

        internal void Collect(Type type, bool includeInactive, List<Component> into, bool first)
        {
            if (!includeInactive && !ActiveChain) return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) { into.Add(c); if (first) return; }
            foreach (Transform ch in transform.children.ToArray())
            {
                if (first && into.Count > 0) return;
                ch.gameObject.Collect(type, includeInactive, into, first);
            }
        }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>(); Collect(type, includeInactive, l, true); return l.FirstOrDefault();
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>(); Collect(type, includeInactive, l, false); return l.ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, options); }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int cut = path.IndexOf('/');
                string first = cut < 0 ? path : path.Substring(0, cut);
                foreach (GameObject r in Engine.Objects)
                {
                    if (r.transform.parent != null || r.name != first || !r.activeInHierarchy) continue;
                    Transform t = cut < 0 ? r.transform : r.transform.Find(path.Substring(cut + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.Objects) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined just finds nothing and gives null here, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects) if (go.mTag == tag && go.activeInHierarchy) return go;
            return null;
        }
        /// <summary>
        /// Here too an undefined tag gives an empty array rather than Unity's exception.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(go => go.mTag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
