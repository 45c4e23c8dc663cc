// A plain stand-in for UnityEngine.Object: names, destroyed-is-null comparison, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        static int nextId;
        int id = ++nextId;
        string mName = "";
        internal bool destroyed;

        public virtual string name { get { return mName; } set { mName = value ?? ""; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }
        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored and the object always goes to Engine.DestroyNow,
        /// whereas Unity refuses to destroy an asset unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // MemberwiseClone makes a shallow copy, so arrays, lists and nested class
                // instances stay shared with the original; Unity copies such an object through
                // serialization, so its clone gets its own copies.
                Object copy = (Object)original.MemberwiseClone();
                copy.SetFreshId();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component oc && !(oc is Transform)) CopyFields(oc, pair.Value, oc.GetType(), map, 0);
            Engine.Register(root, false);
            if (root.activeInHierarchy) Engine.Propagate(root, true);
            return original is Component ? (Object)map[original] : root;
        }

        void SetFreshId() { id = ++nextId; destroyed = false; }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false);
            map[src] = go;
            go.tag = src.tag; go.layer = src.layer; go.mActive = src.mActive;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localEulerAngles = st.localEulerAngles; t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component cc = go.AddRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)cc).enabledRaw = b.enabled;
                // Unity's own components (audio source, collider...) copy all their state.
                for (Type k = c.GetType(); k.Namespace == "UnityEngine" && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
                    foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(cc, f.GetValue(c));
                map[c] = cc;
            }
            foreach (Transform ch in st.children)
                CopyTree(ch.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        // Copies what Unity would serialize: public and [SerializeField] instance fields; references into the
        // copied tree point at the copies; [Serializable] plain classes and structs, arrays and lists are copied deeply.
        internal static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Engine.SerializedFields(type, true))
            {
                object v = f.GetValue(src);
                if (CopyValue(v, map, depth, out object copy)) f.SetValue(dst, copy);
            }
        }

        static bool CopyValue(object v, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = v;
            // A [Serializable] struct of the game's own (a row's labels, say) is copied field by field like a plain class.
            Type vt = v == null ? null : v.GetType();
            // A null is copied as null here; Unity's serializer gives a null array, list or
            // [Serializable] plain-class field a new empty instance in the clone.
            if (v == null || v is string || (vt.IsValueType && (vt.IsPrimitive || vt.IsEnum || !vt.IsDefined(typeof(SerializableAttribute), false)
                || vt.Namespace == "UnityEngine" || (vt.Namespace ?? "").StartsWith("System")))) return true;
            if (v is Object o) { if (map.TryGetValue(o, out object m)) copy = m; return true; }
            // Past depth 8 nothing is copied and the destination field keeps the value it was
            // built with; Unity's serializer stops at its own depth limit of 10.
            if (depth > 8) return false;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (CopyValue(a.GetValue(i), map, depth + 1, out object e)) na.SetValue(e, i);
                copy = na; return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) { CopyValue(item, map, depth + 1, out object e); nl.Add(e); }
                copy = nl; return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null) n = ctor.Invoke(null);
                CopyFields(v, n, t, map, depth + 1);
                copy = n; return true;
            }
            return false;
        }
    }
}
