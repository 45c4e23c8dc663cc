// A plain stand-in for the Unity player loop: the host's API (scenes, frames, keys, clock, GPS settings) and the life cycle of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<Func<bool>> pending = new List<Func<bool>>();
        static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        static string levelRequest;
        static bool inFrame, loading;
        static string dataPath;

        sealed class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        // ---- host API ----

        public static void RegisterScene(string sceneName, params Type[] components)
        {
            if (!scenes.ContainsKey(sceneName)) sceneOrder.Add(sceneName);
            scenes[sceneName] = components;
        }
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string DataPath
        {
            get
            {
                if (dataPath == null) DataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                return dataPath;
            }
            set
            {
                if (dataPath != null) PlayerPrefs.Unload();
                dataPath = Path.GetFullPath(value);
                Directory.CreateDirectory(dataPath);
            }
        }
        public static float Now { get { return Time.unscaledTime; } }
        public static bool QuitRequested { get; private set; }
        public static IEnumerable<GameObject> Objects { get { return live.Where(g => !g.destroyed).ToArray(); } }
        public static void PressKey(KeyCode key) { keysNext.Add(key); }
        public static void AddPending(Func<bool> isPending) { lock (pending) pending.Add(isPending); }
        public static bool Busy
        {
            get
            {
                if (loads.Count > 0 || levelRequest != null) return true;
                lock (pending)
                {
                    pending.RemoveAll(p => { try { return !p(); } catch { return true; } });
                    return pending.Count > 0;
                }
            }
        }

        // One frame, in Unity's order.
        public static void Step(float deltaTime = 1f / 30f)
        {
            inFrame = true;
            try
            {
                // What the host's input destroyed between frames goes first, as Unity ends the frame the input came in.
                foreach (var d in doomed.ToArray())
                    if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
                Time.frameCount++;
                Time.unscaledTime += deltaTime;
                Time.deltaTime = deltaTime;
                Time.time += Time.deltaTime;
                keysNow = keysNext;
                keysNext = new HashSet<KeyCode>();

                foreach (AsyncOperation op in loads.ToArray())
                {
                    if (op.frame >= Time.frameCount) continue;
                    loads.Remove(op);
                    if (op.level != null) LoadNow(op.level);
                    op.isDone = true;
                }

                foreach (MonoBehaviour b in Behaviours())
                    if (b.running && !b.started && !b.destroyed) { b.started = true; Message(b, "Start"); }
                // FixedUpdate runs exactly once per Step with the frame's deltaTime here; Unity
                // runs it zero or more times per frame on the fixed timestep
                // (Time.fixedDeltaTime), catching up when frames are long.
                foreach (MonoBehaviour b in Behaviours()) if (Ticks(b)) Message(b, "FixedUpdate");
                foreach (MonoBehaviour b in Behaviours()) if (Ticks(b)) Message(b, "Update");
                foreach (Coroutine c in routines.ToArray()) if (!c.done && Ready(c, false)) Advance(c);
                RunInvokes();
                foreach (MonoBehaviour b in Behaviours()) if (Ticks(b)) Message(b, "LateUpdate");
                // OnGUI is called once per frame here, with no GUI events; Unity calls it at least
                // twice a frame (layout and repaint) and again for each input event.
                foreach (MonoBehaviour b in Behaviours()) if (Ticks(b)) Message(b, "OnGUI");
                foreach (Coroutine c in routines.ToArray()) if (!c.done && c.wait is WaitForEndOfFrame) Advance(c);
                routines.RemoveAll(c => c.done);

                foreach (var d in doomed.ToArray())
                    if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
                live.RemoveAll(g => g.destroyed);
            }
            finally { inFrame = false; }
            FlushLevelRequest();
        }

        public static void Reset()
        {
            foreach (GameObject g in live.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            live.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); loads.Clear();
            lock (pending) pending.Clear();
            keysNext.Clear(); keysNow = new HashSet<KeyCode>();
            levelRequest = null; QuitRequested = false;
            Resources.ClearCache();
            PlayerPrefs.Unload();
            Application.loadedLevelName = ""; Application.loadedLevel = -1;
            Time.time = Time.deltaTime = Time.unscaledTime = 0f; Time.frameCount = 0;
        }

        // Sends OnApplicationPause(paused) and OnApplicationFocus(!paused) to every live behaviour, as the OS would.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours()) { Message(b, "OnApplicationPause", paused); Message(b, "OnApplicationFocus", !paused); }
        }

        internal static void Quit()
        {
            // Only OnApplicationQuit is sent and objects stay alive here; Unity goes on to disable
            // and destroy every object while shutting down, so OnDisable and OnDestroy also run.
            foreach (MonoBehaviour b in Behaviours()) Message(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        // ---- scenes ----

        internal static string SceneName(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : "#" + index; }

        // A script's request (during a frame or a load) is carried out at the end of it, the host's at once.
        internal static void LoadLevel(string name)
        {
            levelRequest = name;
            if (!inFrame && !loading) FlushLevelRequest();
        }
        static void FlushLevelRequest()
        {
            while (levelRequest != null) { string l = levelRequest; levelRequest = null; LoadNow(l); }
        }

        internal static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { level = name, frame = Time.frameCount };
            if (!scenes.ContainsKey(name ?? "")) { LoadNow(name); op.level = null; }
            loads.Add(op);
            return op;
        }

        static void LoadNow(string name)
        {
            bool outer = loading;
            loading = true;
            try { Load(name); } finally { loading = outer; }
        }

        static void Load(string name)
        {
            Type[] types;
            if (name == null || !scenes.TryGetValue(name, out types) || types.Length == 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject g in live.Where(g => !g.destroyed && !g.keep && g.transform.parent == null).ToList()) DestroyNow(g);
            live.RemoveAll(g => g.destroyed);
            doomed.RemoveAll(d => d.Key.destroyed);
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneOrder.IndexOf(name);

            var root = new GameObject("UI Root", false) { tag = "UIRoot" };
            root.transform.localScale = Vector3.one * (2f / Screen.height);     // as NGUI's UIRoot scales to its height
            var main = new GameObject(types[0].Name, false);
            main.transform.SetParent(root.transform, false);
            foreach (Type t in types) AddRawRequired(main, t);
            Resources.AddSceneObjects(main, name);
            foreach (Component c in main.components.ToArray()) Wire(c, 1);
            Register(root, false);
            Propagate(root, true);
            foreach (MonoBehaviour b in Behaviours()) Message(b, "OnLevelWasLoaded", Application.loadedLevel);
        }

        // ---- objects and life cycle ----

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToArray())
                foreach (GameObject g in Subtree(c.gameObject)) yield return g;
        }

        internal static void Register(GameObject root, bool template)
        {
            foreach (GameObject g in Subtree(root))
            {
                g.template = template;
                if (!template && !g.live) { g.live = true; live.Add(g); }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var l = new List<MonoBehaviour>();
            foreach (GameObject g in live.ToArray())
                if (!g.destroyed) foreach (Component c in g.components) if (c is MonoBehaviour b) l.Add(b);
            return l;
        }

        static bool Ticks(MonoBehaviour b) { return b.running && b.started && !b.destroyed; }

        internal static Component AddRawRequired(GameObject go, Type t)
        {
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (r != null && r != typeof(Transform) && go.GetComponent(r) == null) AddRawRequired(go, r);
            return go.AddRaw(t);
        }

        internal static void Activate(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
            if (b.enabledRaw && !b.running && !b.destroyed && b.gameObject.activeInHierarchy) { b.running = true; Message(b, "OnEnable"); }
        }

        static void Deactivate(Component c, bool stopRoutines)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            if (stopRoutines) StopCoroutines(b, x => true);
            if (b.running) { b.running = false; Message(b, "OnDisable"); }
        }

        internal static void EnableChanged(MonoBehaviour b)
        {
            if (b.enabledRaw) Activate(b); else Deactivate(b, false);
        }

        // The object's activeInHierarchy changed to `active`: wake / enable or disable its components and its active children.
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy != active) return;
                if (active) Activate(c); else Deactivate(c, true);
            }
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.mActive && ch.gameObject.activeInHierarchy == active) Propagate(ch.gameObject, active);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = Subtree(go).ToList();
                var comps = all.SelectMany(g => g.components).ToList();
                foreach (Component c in comps)
                    if (c is MonoBehaviour b) { CancelInvokes(b, null); Deactivate(b, true); }
                foreach (Component c in comps)
                    if (c is MonoBehaviour b && b.awoken && !b.destroyed) Message(b, "OnDestroy");
                foreach (GameObject g in all)
                {
                    g.destroyed = true; g.live = false;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                if (!inFrame) live.RemoveAll(g => g.destroyed);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    CancelInvokes(b, null);
                    Deactivate(b, true);
                    if (b.awoken) Message(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + "|" + name + "|" + argc;
            lock (methods)
            {
                if (methods.TryGetValue(key, out MethodInfo cached)) return cached;
                MethodInfo found = null, other = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition) continue;
                        int n = m.GetParameters().Length;
                        if (n == argc) { found = m; break; }
                        if (n <= 1 && other == null) other = m;
                    }
                    if (found != null) break;
                }
                return methods[key] = found ?? other;
            }
        }

        // Calls a message by name if the behaviour has it; an exception is logged as Unity does and the frame goes on.
        internal static bool Message(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return false;
            Call(b, m, args);
            return true;
        }

        static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            int n = m.GetParameters().Length;
            object[] pass = n == 0 ? null : new object[n];
            for (int i = 0; i < n && i < args.Length; i++) pass[i] = args[i];
            try
            {
                object r = m.Invoke(b, pass);
                if (r is IEnumerator e) StartCoroutine(b, e, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        internal static bool SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                MethodInfo m = FindMethod(b.GetType(), name, value == null ? 0 : 1);
                if (m == null || m.GetParameters().Length > 1) continue;
                any = true;
                Call(b, m, new[] { value });
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return any;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            co.stack.Push(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.stepFrame = Time.frameCount;
            co.wait = null;
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = cur;
                if (cur is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.owner.destroyed) { co.done = true; return false; }
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (co.stepFrame == Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is Coroutine c) return c.done;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in routines) if (ReferenceEquals(c.owner, owner) && !c.done && which(c)) c.done = true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.at) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                if (!Message(i.owner, i.method))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }
    }
}
