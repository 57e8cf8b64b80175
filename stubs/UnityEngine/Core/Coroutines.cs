// Stand-in for Unity's coroutine scheduler and Invoke timers (the engine is not available here): yield
// instructions (null, WaitForSeconds, WaitUntil, WaitForEndOfFrame, WaitForFixedUpdate, nested IEnumerator
// and Coroutine, AsyncOperation, CustomYieldInstruction), resumed by PlayerLoop at Unity's points of the
// frame; Invoke by method name on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public partial class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        public bool isDone => m_IsDone;
        public float progress => m_Progress;
        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            m_IsDone = true;
            m_Progress = 1f;
        }
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, FixedUpdate, Custom, Routine, Async }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal Wait m_Wait;
        internal object m_WaitOn;
        internal float m_ResumeTime;
        internal int m_YieldFrame;
        internal bool m_Done;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner || !owner.gameObject.m_ActiveState)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner ? owner.name : "null") + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Root = routine };
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var co in s_Running.ToArray())
                if (ReferenceEquals(co.m_Owner, owner) && match(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Wait = Coroutine.Wait.None;
            s_Running.Remove(co);
        }

        /// <summary>Runs the coroutine up to its next yield and records what it waits for.</summary>
        static void Advance(Coroutine co)
        {
            // Unity sets no such limit on one resume. In this stub, a single Advance gives up
            // after 100000 steps and leaves the coroutine's recorded wait as it was.
            for (int guard = 0; guard < 100000; guard++)
            {
                if (co.m_Done) return;
                if (!co.m_Owner)
                {
                    Finish(co);
                    return;
                }
                var top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                co.m_YieldFrame = Time.frameCount;
                co.m_WaitOn = top.Current;
                switch (top.Current)
                {
                    case null:
                        co.m_Wait = Coroutine.Wait.NextFrame; return;
                    case WaitForSeconds w:
                        co.m_Wait = Coroutine.Wait.Seconds; co.m_ResumeTime = Time.time + w.m_Seconds; return;
                    case WaitForEndOfFrame _:
                        co.m_Wait = Coroutine.Wait.EndOfFrame; return;
                    case WaitForFixedUpdate _:
                        co.m_Wait = Coroutine.Wait.FixedUpdate; return;
                    case Coroutine c:
                        if (c.m_Done) continue;
                        co.m_Wait = Coroutine.Wait.Routine; return;
                    case AsyncOperation a:
                        co.m_Wait = Coroutine.Wait.Async; return;
                    case CustomYieldInstruction cy:
                        if (!cy.keepWaiting) continue;
                        co.m_Wait = Coroutine.Wait.Custom; return;
                    case IEnumerator nested:
                        co.m_Stack.Push(nested); continue;
                    default:
                        co.m_Wait = Coroutine.Wait.NextFrame; return;
                }
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.m_Wait)
            {
                case Coroutine.Wait.NextFrame: return Time.frameCount > co.m_YieldFrame;
                case Coroutine.Wait.Seconds: return Time.frameCount > co.m_YieldFrame && Time.time >= co.m_ResumeTime;
                case Coroutine.Wait.Routine: return ((Coroutine)co.m_WaitOn).m_Done;
                case Coroutine.Wait.Async: return ((AsyncOperation)co.m_WaitOn).isDone;
                case Coroutine.Wait.Custom: return Time.frameCount > co.m_YieldFrame && !((CustomYieldInstruction)co.m_WaitOn).keepWaiting;
                default: return false;
            }
        }

        /// <summary>Resumes the coroutines waiting on frames, time, other routines or custom conditions.</summary>
        internal static void RunUpdate()
        {
            foreach (var co in s_Running.ToArray())
                if (Ready(co)) Advance(co);
        }

        internal static void Run(Coroutine.Wait wait)
        {
            foreach (var co in s_Running.ToArray())
                if (!co.m_Done && co.m_Wait == wait) Advance(co);
        }

        internal static void Clear() => s_Running.Clear();
    }

    internal static class Invokes
    {
        class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string method, float time)
        {
            if (Messages.Find(owner.GetType(), method, null) == null)
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
            s_Entries.Add(new Entry { owner = owner, method = method, due = Time.time + Math.Max(0f, time) });
        }

        internal static void Cancel(MonoBehaviour owner, string method) =>
            s_Entries.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));

        /// <summary>Calls every invoke that is due by scaled time.</summary>
        internal static void Run()
        {
            foreach (var e in s_Entries.ToArray())
            {
                // Not due yet, or cancelled by an earlier call in this loop.
                if (e.due > Time.time || !s_Entries.Remove(e)) continue;
                if (e.owner) Messages.Invoke(e.owner, e.method);
            }
        }

        internal static void Clear() => s_Entries.Clear();
    }
}
