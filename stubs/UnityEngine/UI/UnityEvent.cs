// Stand-in for Unity's UnityEngine.Events: UnityEvent and UnityAction, the listener lists the UI raises.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>The runtime listener list. Invoke calls a snapshot, so listeners added or removed while it runs take effect next time.</summary>
    [Serializable]
    public abstract partial class UnityEventBase
    {
        protected readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void Add(Delegate call) { if (call != null) m_Calls.Add(call); }
        protected void Remove(Delegate call) { m_Calls.Remove(call); }
        protected Delegate[] Snapshot() { return m_Calls.ToArray(); }

        public void RemoveAllListeners() { m_Calls.Clear(); }
        public int GetPersistentEventCount() { return 0; }
        public int listenerCount { get { return m_Calls.Count; } }
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (var c in Snapshot()) ((UnityAction)c)(); }
    }

    [Serializable]
    public partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (var c in Snapshot()) ((UnityAction<T0>)c)(arg0); }
    }

    [Serializable]
    public partial class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (var c in Snapshot()) ((UnityAction<T0, T1>)c)(arg0, arg1); }
    }
}
