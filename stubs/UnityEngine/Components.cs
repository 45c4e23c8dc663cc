// A plain stand-in for Unity's Component, Transform, Behaviour and MonoBehaviour, plus the few built-in components the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name
        {
            get { return gameObject != null ? gameObject.name : base.name; }
            set { if (gameObject != null) gameObject.name = value; else base.name = value; }
        }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public Component GetComponentInChildren(Type t, bool includeInactive = false) { return gameObject.GetComponentInChildren(t, includeInactive); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return gameObject.GetComponentsInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
    }

    public partial class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, mParent)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position, worldEuler = eulerAngles, worldScale = lossyScale;
            if (mParent != null) mParent.children.Remove(this);
            mParent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = world; eulerAngles = worldEuler; localScale = Over(worldScale, p == null ? Vector3.one : p.lossyScale); }
            bool now = gameObject.activeInHierarchy;
            if (was != now) Engine.Propagate(gameObject, now);
        }

        // World values compose translation, scale and angles (offsets are scaled by the parents, not rotated).
        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
            set { localPosition = mParent == null ? value : Over(value - mParent.position, mParent.lossyScale); }
        }
        public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
        static Vector3 Over(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
        public Vector3 eulerAngles
        {
            get { return mParent == null ? localEulerAngles : mParent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = mParent == null ? value : value - mParent.eulerAngles; }
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Vector3 translation = new Vector3(x, y, z);
            // Space.Self adds the offset to localPosition here, so the world move is scaled by the
            // parents' scale and ignores the object's rotation; Unity moves along the object's own
            // rotated axes in world units, unaffected by scale.
            if (relativeTo == Space.World) position += translation; else localPosition += translation;
        }

        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }
        public Transform Find(string name)
        {
            if (name == null) return null;
            int cut = name.IndexOf('/');
            if (cut >= 0)
            {
                Transform first = Find(name.Substring(0, cut));
                return first == null ? null : first.Find(name.Substring(cut + 1));
            }
            foreach (Transform c in children) if (c.gameObject.name == name) return c;
            return null;
        }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public partial class Behaviour : Component
    {
        internal bool enabledRaw = true;
        public bool enabled
        {
            get { return enabledRaw; }
            set
            {
                if (enabledRaw == value) return;
                enabledRaw = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy) Engine.EnableChanged(mb);
            }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => ReferenceEquals(c.routine, routine)); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => ReferenceEquals(c, routine)); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.method == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public partial class AudioSource : Behaviour
    {
        float endTime;
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        // Plays for the clip's length on the stand-in clock (a blank clip lasts 0 s).
        public bool isPlaying { get { return playing && (loop && clip != null && clip.length > 0 || Engine.Now < endTime); } }
        // What the speaker plays goes to the host's output, as the other device outputs do.
        public void Play() { playing = true; endTime = Engine.Now + (clip != null ? clip.length : 0f); Console.Out.WriteLine("Audio: play " + (clip != null ? clip.name : "nothing")); }
        /// <summary>
        /// The delay is ignored and playback starts at once here; Unity holds the start back by
        /// that many samples.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; }
        /// <summary>
        /// Pause acts like Stop here; Unity keeps the playback position so UnPause can resume from
        /// it.
        /// </summary>
        public void Pause() { playing = false; }
    }

    // No particles are simulated: a system plays for its duration on the stand-in clock.
    public partial class ParticleSystem : Component
    {
        float endTime;
        bool playing;
        public float duration { get; set; } = 0f;
        public bool loop { get; set; }
        public bool isPlaying { get { return playing && (loop || Engine.Now < endTime); } }
        public void Play() { Play(true); }
        /// <summary>
        /// withChildren is ignored: child particle systems are not started here, while Unity plays
        /// them too when it is true.
        /// </summary>
        public void Play(bool withChildren) { playing = true; endTime = Engine.Now + duration; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
    }

    public partial class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
