// Stand-in for Unity's animation: Animator, its controller and state info, and the legacy Animation
// component. Nothing is animated; they hold parameters and track which state (or clip) plays and for
// how long, on scaled game time. A controller's states and transitions are written by the host (the
// scene's controller asset is missing); an Animator without one sits in no state, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>
    /// A controller: named states (with their length) and transitions between them, on a trigger or a
    /// bool, or the end of the state (exit time).
    /// </summary>
    public partial class RuntimeAnimatorController : Object
    {
        public partial class State
        {
            public string name;
            public float length = 1f;
            public bool loop;
            public float speed = 1f;
        }

        public enum ConditionMode { If = 1, IfNot = 2 }

        public partial class Transition
        {
            /// <summary>Source state name; null for any state.</summary>
            public string from;
            public string to;
            /// <summary>Parameter tested (a trigger or bool); null for none.</summary>
            public string parameter;
            public ConditionMode mode = ConditionMode.If;
            /// <summary>Normalized time the source state must reach first; negative for none.</summary>
            public float exitTime = -1f;
        }

        public readonly List<State> states = new List<State>();
        public readonly List<Transition> transitions = new List<Transition>();

        /// <summary>The state entered first; the first state added when not set.</summary>
        public string defaultState;

        public RuntimeAnimatorController AddState(string name, float length, bool loop = false)
        {
            states.Add(new State { name = name, length = length, loop = loop });
            return this;
        }

        public RuntimeAnimatorController AddTransition(string from, string to, string parameter, ConditionMode mode = ConditionMode.If, float exitTime = -1f)
        {
            transitions.Add(new Transition { from = from, to = to, parameter = parameter, mode = mode, exitTime = exitTime });
            return this;
        }

        public State Find(string name)
        {
            foreach (State s in states) if (s.name == name) return s;
            return null;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float stateLength, stateTime;

        /// <summary>True for the state's name or its full path ("Base Layer.Name").</summary>
        public bool IsName(string name)
        {
            return stateName != null && (name == stateName || name == "Base Layer." + stateName);
        }

        public float normalizedTime => stateLength > 0f ? stateTime / stateLength : 0f;
        public float length => stateLength;
    }

    public partial class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        RuntimeAnimatorController controller;
        RuntimeAnimatorController.State state;
        float stateTime, lastTime;
        float speedField = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                state = null;
                lastTime = Time.time;
                if (value != null)
                {
                    string first = value.defaultState ?? (value.states.Count > 0 ? value.states[0].name : null);
                    if (first != null) Enter(first, 0f);
                }
            }
        }

        public float speed
        {
            get { return speedField; }
            set { Advance(); speedField = value; }
        }

        // A state the controller does not list plays as a blank one of the default length.
        void Enter(string name, float time)
        {
            state = controller.Find(name) ?? new RuntimeAnimatorController.State { name = name };
            stateTime = time;
        }

        // Brings the current state up to the present time, then follows transitions.
        void Advance()
        {
            float now = Time.time;
            if (state != null && enabled) stateTime += Mathf.Max(0f, now - lastTime) * speedField * state.speed;
            lastTime = now;
            if (controller == null || state == null) return;
            for (int guard = 0; guard < 16; guard++)
            {
                RuntimeAnimatorController.Transition taken = null;
                foreach (var t in controller.transitions)
                    if ((t.from == null || t.from == state.name) && t.to != state.name && Passes(t)) { taken = t; break; }
                if (taken == null) return;
                float over = taken.exitTime >= 0f ? stateTime - taken.exitTime * state.length : 0f;
                if (taken.parameter != null) triggers.Remove(taken.parameter);
                Enter(taken.to, Mathf.Max(0f, over));
            }
        }

        bool Passes(RuntimeAnimatorController.Transition t)
        {
            if (t.exitTime >= 0f && (state.length <= 0f ? 0f : stateTime / state.length) < t.exitTime) return false;
            if (t.parameter == null) return t.exitTime >= 0f;
            if (t.mode == RuntimeAnimatorController.ConditionMode.IfNot) return !GetBool(t.parameter);
            return triggers.Contains(t.parameter) || GetBool(t.parameter);
        }

        public void SetTrigger(string name) { triggers.Add(name); Advance(); }
        public bool GetTrigger(string name) { return triggers.Contains(name); }
        public void SetBool(string name, bool value) { bools[name] = value; Advance(); }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }

        /// <summary>The state playing now; an empty info (no name, length 0) when in no state.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            if (state == null) return default(AnimatorStateInfo);
            return new AnimatorStateInfo { stateName = state.name, stateLength = state.length, stateTime = stateTime };
        }
    }

    public partial class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        float speedField = 1f;
        bool enabledField;

        public float speed { get { return speedField; } set { Rebase(); speedField = value; } }
        public bool enabled { get { return enabledField; } set { Rebase(); enabledField = value; } }
        public float length => clip == null ? 0f : clip.length;

        internal float baseTime, baseStamp;

        /// <summary>Playback time in seconds, moving with speed on scaled time while enabled.</summary>
        public float time
        {
            get { return enabledField ? baseTime + (Time.time - baseStamp) * speedField : baseTime; }
            set { baseTime = value; baseStamp = Time.time; }
        }


        internal void Rebase() { baseTime = time; baseStamp = Time.time; }
    }

    /// <summary>The legacy Animation component: named clip states, one playing at a time.</summary>
    public partial class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playingState;

        public AnimationClip clip { get; set; }

        /// <summary>The state of the named clip; made on first use with a blank clip, since the clips are missing.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s))
                {
                    var c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                    states[name] = s = new AnimationState { name = name, clip = c };
                }
                return s;
            }
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (playingState != null && playingState != s) { playingState.enabled = false; playingState.time = 0f; }
            s.enabled = true;
            playingState = s;
            return true;
        }
    }
}
