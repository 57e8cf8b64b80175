// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (the engine is not available here):
// forwarding to the GameObject, the enabled flag driving OnEnable/OnDisable, and MonoBehaviour's
// coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;

        internal override string GetObjectName() => m_GameObject is not null ? m_GameObject.name : base.GetObjectName();
        internal override void SetObjectName(string value) { if (m_GameObject is not null) m_GameObject.name = value; else base.SetObjectName(value); }

        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken, m_EnableCalled, m_Started, m_StartQueued, m_DestroyCalled;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Destroyed || m_GameObject is null || !m_GameObject.m_ActiveState || !m_Awoken) return;
                if (value) Engine.EnableBehaviour(this);
                else Engine.DisableBehaviour(this);
            }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName, value);
            var routine = m == null ? null : Messages.Call(this, m, value, false) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        /// <summary>
        /// Only the IEnumerator overload of StopCoroutine exists in this stub; Unity also has
        /// overloads that take a Coroutine or a method name.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => ReferenceEquals(c.m_Root, routine));
        public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

        // ---- invokes ----

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time);
        /// <summary>
        /// Only the by-name CancelInvoke exists here; Unity also has CancelInvoke() without
        /// arguments, which cancels every pending invoke of the behaviour.
        /// </summary>
        public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
    }

    public partial class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
