// A plain stand-in for UnityEngine.Resources: views are JSON files turned into template GameObjects; other assets are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Resources
    {
        static readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance ?? typeof(Object);
            if (t == typeof(TextAsset)) return LoadText(path);
            if (Engine.IsAsset(t) && !typeof(Component).IsAssignableFrom(t)) return Engine.Placeholder(t, Path.GetFileName(path));
            GameObject view = LoadView(path);
            if (view == null) return null;
            if (typeof(Component).IsAssignableFrom(t)) return view.GetComponent(t);
            return t.IsInstanceOfType(view) ? view : null;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        internal static void ClearCache() { views.Clear(); }

        static TextAsset LoadText(string path)
        {
            foreach (string ext in new[] { "", ".txt", ".json", ".bytes", ".xml", ".csv" })
            {
                string f = Path.Combine(Engine.ResourcesPath, path + ext);
                if (File.Exists(f)) { byte[] b = File.ReadAllBytes(f); return new TextAsset { name = Path.GetFileName(path), bytes = b, text = System.Text.Encoding.UTF8.GetString(b) }; }
            }
            return null;
        }

        internal static GameObject LoadView(string path)
        {
            if (views.TryGetValue(path, out GameObject cached) && cached) return cached;
            string file = Path.Combine(Engine.ResourcesPath, path + ".json");
            if (!File.Exists(file)) return null;
            GameObject root;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                root = Build(doc.RootElement, path);
            foreach (GameObject g in Engine.Subtree(root).ToList())
                foreach (Component c in g.components.ToArray()) Engine.Wire(c, 1);
            Engine.Register(root, true);
            return views[path] = root;
        }

        static GameObject Build(JsonElement e, string view)
        {
            var go = new GameObject(Str(e, "name") ?? Path.GetFileName(view), false);
            if (Str(e, "tag") != null) go.tag = Str(e, "tag");
            if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
            if (e.TryGetProperty("active", out JsonElement active)) go.mActive = active.GetBoolean();
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    string name = c.ValueKind == JsonValueKind.String ? c.GetString() : Str(c, "type");
                    Type t = Engine.ComponentType(name);
                    if (t == null) { Debug.LogError("View " + view + ": no component type " + name); continue; }
                    Component comp = t == typeof(Transform) ? go.transform : go.GetComponent(t) ?? Engine.AddRawRequired(go, t);
                    if (c.ValueKind == JsonValueKind.Object && c.TryGetProperty("fields", out JsonElement fields))
                        foreach (JsonProperty p in fields.EnumerateObject()) SetMember(comp, p.Name, p.Value, view);
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement ch in children.EnumerateArray())
                    Build(ch, view).transform.SetParent(go.transform, false);
            return go;
        }

        static string Str(JsonElement e, string key)
        {
            return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        static void SetMember(Component c, string name, JsonElement v, string view)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) { f.SetValue(c, Convert(v, f.FieldType)); return; }
                PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(v, p.PropertyType)); return; }
            }
            Debug.LogError("View " + view + ": " + c.GetType().Name + " has no field " + name);
        }

        static object Convert(JsonElement v, Type t)
        {
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt32());
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(long)) return v.GetInt64();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(double)) return v.GetDouble();
            throw new NotSupportedException("view field of type " + t.Name);
        }
    }

    public static partial class Engine
    {
        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
        static readonly Dictionary<string, FieldInfo[]> fieldCache = new Dictionary<string, FieldInfo[]>();

        // A component type by Name or FullName, from the loaded assemblies that use this stand-in.
        internal static Type ComponentType(string name)
        {
            if (name == null) return null;
            lock (componentTypes)
            {
                if (componentTypes.TryGetValue(name, out Type known)) return known;
                Assembly mine = typeof(Component).Assembly;
                string me = mine.GetName().Name;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a != mine && !a.GetReferencedAssemblies().Any(r => r.Name == me)) continue;
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                    foreach (Type t in types)
                        if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                            return componentTypes[name] = t;
                }
                return null;
            }
        }

        // What Unity would serialize: public or [SerializeField] instance fields, not readonly, not [NonSerialized]
        // (and, unless asked, not [HideInInspector], which scripts set themselves), from the script's own classes.
        internal static FieldInfo[] SerializedFields(Type type, bool includeHidden)
        {
            string key = type.AssemblyQualifiedName + includeHidden;
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(key, out FieldInfo[] cached)) return cached;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object) && t.Namespace != "UnityEngine" && t.Namespace != "UnityEngine.Events"; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (!includeHidden && f.IsDefined(typeof(HideInInspector), true)) continue;
                        list.Add(f);
                    }
                return fieldCache[key] = list.ToArray();
            }
        }

        internal static bool IsAsset(Type t)
        {
            return typeof(AudioClip).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t) || typeof(Sprite).IsAssignableFrom(t)
                || typeof(Material).IsAssignableFrom(t) || typeof(Font).IsAssignableFrom(t)
                || (typeof(Object).IsAssignableFrom(t) && t.Name.EndsWith("Atlas"));
        }

        // A blank asset; an asset that is a component (e.g. an atlas) sits on a detached template object.
        internal static Object Placeholder(Type t, string name)
        {
            if (t == typeof(Texture)) t = typeof(Texture2D);
            if (t.IsAbstract) return null;
            if (typeof(Component).IsAssignableFrom(t))
            {
                var holder = new GameObject(name, false);
                Component c = AddRawRequired(holder, t);
                Register(holder, true);
                return c;
            }
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        // Fills a component's null serialized references as a scene or prefab would: a GameObject or component field
        // for which a view file <Class>.<field>.json ships gets that prefab; other GameObject and component fields
        // get a child named after the field (an existing one of that name is used), assets get placeholders, arrays and
        // lists empty ones, [Serializable] classes a new instance whose fields are filled the same way. Children made
        // for a depth-1 component are themselves filled once more (depth 2).
        internal static void Wire(Component c, int depth) { WireFields(c, c.GetType(), c.gameObject, depth, 0); }

        static void WireFields(object target, Type type, GameObject host, int depth, int nesting)
        {
            foreach (FieldInfo f in SerializedFields(type, false))
            {
                object cur = f.GetValue(target);
                Type ft = f.FieldType;
                if (cur == null)
                {
                    cur = Prefab(ft, f.DeclaringType.Name + "." + f.Name) ?? Make(ft, f.Name, host, depth);
                    if (cur == null) continue;
                    f.SetValue(target, cur);
                }
                if (IsPlainSerializable(ft) && nesting < 3 && !(cur is Object)) WireFields(cur, cur.GetType(), host, depth, nesting + 1);
            }
        }

        // A prefab that the inspector would have set: the view file <Class>.<field>.json, as an inactive template.
        static object Prefab(Type ft, string view)
        {
            if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) return null;
            GameObject template = Resources.LoadView(view);
            if (template == null) return null;
            return ft == typeof(GameObject) ? template : (object)template.GetComponent(ft);
        }

        static object Make(Type ft, string name, GameObject host, int depth)
        {
            if (IsAsset(ft)) return Placeholder(ft, name);
            if (ft == typeof(GameObject)) return ChildFor(host, name).gameObject;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.IsAbstract || ft.ContainsGenericParameters || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) return null;
                Transform child = ChildFor(host, name);
                if (ft == typeof(Transform)) return child;
                Component comp = child.gameObject.GetComponent(ft);
                if (comp == null) { comp = AddRawRequired(child.gameObject, ft); if (depth < 2) Wire(comp, depth + 1); }
                return comp;
            }
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (IsPlainSerializable(ft))
            {
                ConstructorInfo ctor = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                return ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft);
            }
            return null;
        }

        // The descendant of host with that name (breadth first), or a new child of host.
        static Transform ChildFor(GameObject host, string name)
        {
            var queue = new Queue<Transform>(host.transform.children);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (t.gameObject.name == name) return t;
                foreach (Transform c in t.children) queue.Enqueue(c);
            }
            var go = new GameObject(name, false);
            go.transform.SetParent(host.transform, false);
            return go.transform;
        }
    }
}
