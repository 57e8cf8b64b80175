// Stand-in for Unity's UnityEngine.Events: UnityEvent and UnityAction, the listener lists the UI raises.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>The runtime listener list. Invoke calls a snapshot, so listeners added or removed while it runs take effect next time.</summary>
    [Serializable]
    public abstract partial class UnityEventBase
    {
        protected readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void Add(Delegate call) { if (call != null) m_Calls.Add(call); }
        protected Delegate[] Snapshot() { return m_Calls.ToArray(); }

        public void RemoveAllListeners() { m_Calls.Clear(); }
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
        public void Invoke() { foreach (var c in Snapshot()) ((UnityAction)c)(); }
    }

    [Serializable]
    public partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (var c in Snapshot()) ((UnityAction<T0>)c)(arg0); }
    }
}
