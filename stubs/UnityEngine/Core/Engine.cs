// Stand-in for the engine's native object registry and script lifecycle (the engine is not available here):
// the live GameObjects, adding components, activation (Awake/OnEnable/OnDisable), Start queueing,
// destruction at the end of the frame or with a scene (OnDisable/OnDestroy), and message lookup by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
        static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();

        internal static void Register(GameObject go) => s_Objects.Add(go);

        internal static GameObject[] AllGameObjects() => s_Objects.ToArray();

        internal static List<Object> FindLive(Type type, bool includeInactive)
        {
            var result = new List<Object>();
            foreach (var go in s_Objects)
            {
                if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result;
        }

        // ---- components ----

        internal static Component AddComponent(GameObject go, Type type, bool runLifecycle)
        {
            if (go.m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.transform is RectTransform)) return ToRectTransform(go);
                return type.IsInstanceOfType(go.transform) ? go.transform : null;
            }
            if (runLifecycle)
            foreach (var req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                var r = (RequireComponent)req;
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t, runLifecycle);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is Behaviour b) s_Behaviours.Add(b);
            if (runLifecycle && go.m_ActiveState && c is Behaviour bb) ActivateBehaviour(bb);
            return c;
        }

        /// <summary>Unity replaces the Transform when a RectTransform is added; the hierarchy is kept.</summary>
        static RectTransform ToRectTransform(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform { m_GameObject = go };
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            rt.localPosition = old.m_LocalPosition;
            if (old.m_Parent is not null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            foreach (var c in old.m_Children) { c.m_Parent = rt; rt.m_Children.Add(c); }
            go.m_Components[0] = rt;
            old.m_Destroyed = true;
            return rt;
        }

        // ---- activation ----

        /// <summary>Brings the lifecycle of go's hierarchy in line with activeInHierarchy.</summary>
        internal static void RefreshActive(GameObject go)
        {
            if (go.m_Destroyed) return;
            bool now = go.activeInHierarchy;
            if (now != go.m_ActiveState)
            {
                go.m_ActiveState = now;
                if (now) Activate(go); else Deactivate(go);
            }
            foreach (var child in go.transform.m_Children.ToArray())
                if (ReferenceEquals(child.m_Parent, go.transform)) RefreshActive(child.gameObject);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.m_ActiveState || go.m_Destroyed) return;
                if (c is Behaviour b && !b.m_Destroyed) ActivateBehaviour(b);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (go.m_ActiveState) return;
                if (c is Behaviour b && !b.m_Destroyed)
                {
                    DisableBehaviour(b);
                    if (b is MonoBehaviour mb) Coroutines.Stop(mb, co => true);
                }
            }
        }

        internal static void ActivateBehaviour(Behaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Messages.Invoke(b, "Awake");
            }
            if (b.m_Enabled && !b.m_EnableCalled && !b.m_Destroyed && b.m_GameObject.m_ActiveState) EnableBehaviour(b);
        }

        internal static void EnableBehaviour(Behaviour b)
        {
            b.m_EnableCalled = true;
            Messages.Invoke(b, "OnEnable");
            QueueStart(b);
        }

        /// <summary>Sends OnDisable if OnEnable was sent.</summary>
        internal static void DisableBehaviour(Behaviour b)
        {
            if (!b.m_EnableCalled) return;
            b.m_EnableCalled = false;
            Messages.Invoke(b, "OnDisable");
        }

        static void SendOnDestroy(Behaviour b)
        {
            if (!b.m_Awoken || b.m_DestroyCalled) return;
            b.m_DestroyCalled = true;
            Messages.Invoke(b, "OnDestroy");
        }

        static void QueueStart(Behaviour b)
        {
            if (b.m_Started || b.m_StartQueued) return;
            b.m_StartQueued = true;
            s_PendingStart.Add(b);
        }

        /// <summary>Calls Start on every behaviour that is enabled and has not started yet.</summary>
        internal static void RunPendingStarts()
        {
            // Unity sets no such limit. Here, at most 100 rounds of newly queued Start calls run
            // per call, and any Starts queued after that wait for the next call.
            for (int guard = 0; guard < 100 && s_PendingStart.Count > 0; guard++)
            {
                var batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (var b in batch)
                {
                    b.m_StartQueued = false;
                    if (b.m_Destroyed || b.m_Started || !b.m_EnableCalled) continue;
                    b.m_Started = true;
                    Messages.Invoke(b, "Start");
                }
            }
        }

        /// <summary>Calls a per-frame message on every started, enabled behaviour on an active object.</summary>
        internal static void RunFrameMessage(string message)
        {
            foreach (var b in s_Behaviours.ToArray())
            {
                if (!b.m_Destroyed && b.m_EnableCalled && b.m_Started) Messages.Invoke(b, message);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float time)
        {
            foreach (var e in s_PendingDestroy) if (ReferenceEquals(e.obj, obj) && e.time <= time) return;
            s_PendingDestroy.Add((obj, time));
        }

        internal static void RunPendingDestroys()
        {
            var due = s_PendingDestroy.FindAll(e => e.time <= Time.time);
            s_PendingDestroy.RemoveAll(e => e.time <= Time.time);
            foreach (var e in due) DestroyNow(e.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Component c: DestroyComponent(c); break;
                default: obj.m_Destroyed = true; obj.OnEngineDestroy(); break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            void Collect(GameObject g) { all.Add(g); foreach (var c in g.transform.m_Children) Collect(c.gameObject); }
            Collect(go);
            foreach (var g in all)
            {
                if (!g.m_ActiveState) continue;
                g.m_ActiveState = false;
                foreach (var c in g.m_Components.ToArray())
                    if (c is Behaviour b) DisableBehaviour(b);
            }
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is Behaviour b && !b.m_Destroyed) SendOnDestroy(b);
            foreach (var g in all)
            {
                g.m_Destroyed = true;
                foreach (var c in g.m_Components.ToArray()) FinishComponent(c);
            }
            var t = go.transform;
            t.m_Parent?.m_Children.RemoveRef(t);
            foreach (var g in all) s_Objects.RemoveRef(g);
        }

        static void DestroyComponent(Component c)
        {
            // Destroying a Transform is silently ignored in this stub, whereas Unity logs an error
            // telling the caller to destroy the GameObject instead.
            if (c is Transform) return;
            if (c is Behaviour b) DisableBehaviour(b);
            FinishComponent(c);
            c.m_GameObject?.m_Components.RemoveRef(c);
        }

        static void FinishComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is Behaviour b)
            {
                SendOnDestroy(b);
                s_Behaviours.RemoveRef(b);
                if (b is MonoBehaviour mb)
                {
                    Coroutines.Stop(mb, co => true);
                    Invokes.Cancel(mb, null);
                }
            }
            c.m_Destroyed = true;
            c.OnEngineDestroy();
        }

        /// <summary>Destroys every object of the given scene (scene switch), with messages.</summary>
        internal static void DestroyScene(SceneData scene)
        {
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent is null && go.m_Scene == scene) DestroyNow(go);
        }

        /// <summary>Forgets every object at once, without messages (PlayerLoop.Reset).</summary>
        internal static void Clear()
        {
            foreach (var go in s_Objects.ToArray())
            {
                go.m_Destroyed = true;
                go.m_ActiveState = false;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_PendingDestroy.Clear();
        }
    }

    internal static class ListExtensions
    {
        /// <summary>Removes item by reference (Unity's Equals treats all destroyed objects as equal).</summary>
        internal static void RemoveRef<T>(this List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }
    }

    public partial class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    /// <summary>Finds and calls script messages (Awake, Update, OnTriggerEnter, ...) by reflection.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>All methods named name declared on type or its script base classes, most derived first,
        /// stopping at the engine's own base classes.</summary>
        static MethodInfo[] Candidates(Type type, string name)
        {
            if (s_Cache.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            return s_Cache[(type, name)] = list.ToArray();
        }

        /// <summary>The method a message goes to: one that takes the argument, else one without parameters.</summary>
        internal static MethodInfo Find(Type type, string name, object arg)
        {
            MethodInfo none = null;
            foreach (var m in Candidates(type, name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(arg)))
                    return m;
                if (ps.Length == 0 && none == null) none = m;
            }
            return none;
        }

        /// <summary>Calls m (with arg if it takes one), logging what it throws; a returned IEnumerator runs as a
        /// coroutine unless startRoutine is false.</summary>
        internal static object Call(Component target, MethodInfo m, object arg, bool startRoutine = true)
        {
            object result = null;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
            // Any message that returns IEnumerator, Awake and Update included, is started here as
            // a coroutine. Unity runs only some messages, such as Start, this way and logs an
            // error when Awake or Update is written as a coroutine.
            if (startRoutine && result is IEnumerator routine && target is MonoBehaviour mb && m.ReturnType == typeof(IEnumerator) && !mb.m_Destroyed)
                Coroutines.Start(mb, routine);
            return result;
        }

        /// <summary>Calls a message if the component has it (see Find); a returned IEnumerator runs as a coroutine.
        /// False if it has no such method.</summary>
        internal static bool Invoke(Component target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name, arg);
            if (m == null) return false;
            Call(target, m, arg);
            return true;
        }

        /// <summary>SendMessage: calls name on every MonoBehaviour of go (enabled or not); true if one had it.</summary>
        internal static bool SendToObject(GameObject go, string name, object arg)
        {
            bool found = false;
            foreach (var c in go.m_Components.ToArray())
                if (!c.m_Destroyed && c is MonoBehaviour && Invoke(c, name, arg)) found = true;
            return found;
        }
    }
}
