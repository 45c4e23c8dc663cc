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
            ResolveRefs(root);
            foreach (GameObject g in Engine.Subtree(root).ToList())
                foreach (Component c in g.components.ToArray()) Engine.Wire(c, 1);
            Engine.Register(root, true);
            return views[path] = root;
        }

        // A scene's own objects that its code looks up by tag or name, when Scenes/<scene>.json ships (else Scenes/<screen
        // class>.json, shared by the scenes of that screen): the file's children go under the scene's main object (before
        // its fields are filled, so a field finds the child of its name).
        internal static void AddSceneObjects(GameObject main, string scene)
        {
            string file = Path.Combine(Engine.ResourcesPath, "Scenes", scene + ".json");
            if (!File.Exists(file)) file = Path.Combine(Engine.ResourcesPath, "Scenes", main.name + ".json");
            if (!File.Exists(file)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                if (doc.RootElement.TryGetProperty("children", out JsonElement children))
                    foreach (JsonElement ch in children.EnumerateArray()) Build(ch, scene).transform.SetParent(main.transform, false);
                // The root's "components" set fields of the main object's own components (the screen), as a view's root does.
                if (doc.RootElement.TryGetProperty("components", out JsonElement comps))
                    foreach (JsonElement c in comps.EnumerateArray())
                        if (c.ValueKind == JsonValueKind.Object && c.TryGetProperty("fields", out JsonElement fields) && Engine.ComponentType(Str(c, "type")) is Type t && main.GetComponent(t) is Component comp)
                            foreach (JsonProperty p in fields.EnumerateObject()) SetMember(comp, p.Name, p.Value, scene);
            }
            ResolveRefs(main);
            foreach (GameObject g in Engine.Subtree(main).Skip(1).ToList())
                foreach (Component c in g.components.ToArray()) Engine.Wire(c, 1);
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

        // name may be a path into nested [Serializable] objects (_GameType.ToggleGroupItems), made as they are reached.
        static void SetMember(object c, string name, JsonElement v, string view)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                FieldInfo outer = null;
                for (Type t = c.GetType(); t != null && outer == null; t = t.BaseType) outer = t.GetField(name.Substring(0, dot), all | BindingFlags.DeclaredOnly);
                if (outer != null)
                {
                    object inner = outer.GetValue(c) ?? Activator.CreateInstance(outer.FieldType, true);
                    outer.SetValue(c, inner);
                    SetMember(inner, name.Substring(dot + 1), v, view);
                    return;
                }
            }
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (f != null && v.ValueKind == JsonValueKind.String && (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Object) || typeof(Component).IsAssignableFrom(f.FieldType)))
                { refs.Add((c, f, v.GetString())); return; }
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) { f.SetValue(c, Convert(v, f.FieldType)); return; }
                PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(v, p.PropertyType)); return; }
            }
            Debug.LogError("View " + view + ": " + c.GetType().Name + " has no field " + name);
        }

        // A reference field given a name, as the inspector links it: the object of that name in the file's tree, else
        // the view (prefab) of that name; "name:Type" is that object's component of that type (an EventDelegate parameter).
        static readonly List<(object target, FieldInfo field, string name)> refs = new List<(object, FieldInfo, string)>();

        static void ResolveRefs(GameObject root)
        {
            var mine = refs.ToList();
            refs.Clear();
            foreach (var r in mine)
            {
                string[] part = r.name.Split(':');
                GameObject go = Engine.Subtree(root).FirstOrDefault(g => g.name == part[0]) ?? LoadView(part[0]);
                if (go == null) { Debug.LogError("View reference " + r.name + " not found"); continue; }
                r.field.SetValue(r.target, part.Length > 1 ? go.GetComponent(part[1])
                    : r.field.FieldType == typeof(GameObject) || r.field.FieldType == typeof(Object) ? go : (object)go.GetComponent(r.field.FieldType));
            }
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
            if ((t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) && v.ValueKind == JsonValueKind.Number)
            {
                // A count of entries of a [Serializable] class, each filled afterwards as a field of that class is.
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = t.IsArray ? Array.CreateInstance(et, v.GetInt32()) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < v.GetInt32(); i++)
                    if (t.IsArray) list[i] = Activator.CreateInstance(et, true); else list.Add(Activator.CreateInstance(et, true));
                return list;
            }
            if ((t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) && v.ValueKind == JsonValueKind.Array)
            {
                // Entries given in full: values, or objects of a [Serializable] class with their fields by name.
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, et));
                if (!t.IsArray) return list;
                Array a = Array.CreateInstance(et, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            if (v.ValueKind == JsonValueKind.Object && t.IsClass && !typeof(Object).IsAssignableFrom(t))
            {
                ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                object o = ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                foreach (JsonProperty p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, t.Name);
                return o;
            }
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
        // The child of a field of a nested [Serializable] object (or of a list entry) is named by its path from the
        // component (_HomeTeam.MainHeading, _TeamList[0].HomeTeam.MainHeading), so like fields of two such objects
        // do not share one child.
        internal static void Wire(Component c, int depth) { WireFields(c, c.GetType(), c.gameObject, depth, 0, ""); }

        static void WireFields(object target, Type type, GameObject host, int depth, int nesting, string prefix)
        {
            foreach (FieldInfo f in SerializedFields(type, false))
            {
                object cur = f.GetValue(target);
                Type ft = f.FieldType;
                if (cur == null)
                {
                    cur = Prefab(ft, f.DeclaringType.Name + "." + f.Name) ?? Make(ft, prefix + f.Name, host, depth);
                    if (cur == null) continue;
                    f.SetValue(target, cur);
                }
                if (nesting >= 3 || cur is Object) continue;
                if (IsPlainSerializable(ft)) WireFields(cur, cur.GetType(), host, depth, nesting + 1, prefix + f.Name + ".");
                else if (ft.IsValueType && !ft.IsPrimitive && !ft.IsEnum && ft.Namespace != "UnityEngine" && ft.IsDefined(typeof(SerializableAttribute), false))
                {
                    // A [Serializable] struct is filled in a boxed copy, which is then stored back.
                    WireFields(cur, ft, host, depth, nesting + 1, prefix + f.Name + ".");
                    f.SetValue(target, cur);
                }
                else if (cur is IList list)
                    for (int i = 0; i < list.Count; i++)
                    {
                        object item = list[i];
                        Type it = item == null ? null : item.GetType();
                        if (it == null || !(IsPlainSerializable(it) || (it.IsValueType && !it.IsPrimitive && !it.IsEnum && it.Namespace != "UnityEngine" && it.IsDefined(typeof(SerializableAttribute), false)))) continue;
                        WireFields(item, it, host, depth, nesting + 1, prefix + f.Name + "[" + i + "].");
                        list[i] = item;     // a struct entry is filled in a boxed copy
                    }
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
