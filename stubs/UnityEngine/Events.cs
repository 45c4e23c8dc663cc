// A small working replacement for UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T>): runtime listeners only, no persistent (editor-set) calls.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract partial class UnityEventBase
    {
        /// <summary>
        /// Always 0, as this stub keeps no persistent calls; Unity counts the listeners set up in
        /// the inspector.
        /// </summary>
        public int GetPersistentEventCount() { return 0; }
        internal abstract void Clear();
    }

    [System.Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
        internal override void Clear() { calls.Clear(); }
    }

    [System.Serializable]
    public abstract partial class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
        internal override void Clear() { calls.Clear(); }
    }
}
