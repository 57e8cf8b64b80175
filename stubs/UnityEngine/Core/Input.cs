// Stand-in for UnityEngine.Input (the engine is not available here): the devices are a state the host sets
// (SetKey, SetMouseButton, SetMousePosition, SetAxis); PlayerLoop.Step turns changes into
// Down/Up edges that last exactly one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_PressedSinceFrame = new HashSet<KeyCode>(), s_ReleasedSinceFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Vector3 s_MousePosition;

        // ---- host side ----

        /// <summary>Presses (down = true) or releases a key; the edge is seen during the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && s_Held.Add(key)) s_PressedSinceFrame.Add(key);
            else if (!down && s_Held.Remove(key)) s_ReleasedSinceFrame.Add(key);
        }

        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);
        public static void SetMousePosition(Vector3 p) => s_MousePosition = p;

        /// <summary>Sets an axis value until set again (a non-zero value overrides the keys of Horizontal/Vertical).</summary>
        public static void SetAxis(string name, float value) => s_Axes[name] = value;

        /// <summary>Turns the changes since the last frame into this frame's Down/Up edges (PlayerLoop).</summary>
        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_Down.UnionWith(s_PressedSinceFrame);
            s_Up.UnionWith(s_ReleasedSinceFrame);
            s_PressedSinceFrame.Clear();
            s_ReleasedSinceFrame.Clear();
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_PressedSinceFrame.Clear();
            s_ReleasedSinceFrame.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Axes.Clear();
            s_MousePosition = Vector3.zero;
        }

        // ---- keys ----

        public static bool GetKey(KeyCode key) => s_Held.Contains(key) || s_Down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        public static string inputString
        {
            get
            {
                var s = "";
                foreach (var k in s_Down)
                    if (k >= KeyCode.A && k <= KeyCode.Z) s += (char)k;
                    else if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) s += (char)('0' + (k - KeyCode.Alpha0));
                    else if (k == KeyCode.Space) s += " ";
                    else if (k == KeyCode.Return) s += "\n";
                    else if (k == KeyCode.Backspace) s += "\b";
                return s;
            }
        }

        // ---- axes (the default input manager) ----

        static float KeyAxis(KeyCode neg, KeyCode pos, KeyCode neg2, KeyCode pos2) =>
            (GetKey(pos) || GetKey(pos2) ? 1f : 0f) - (GetKey(neg) || GetKey(neg2) ? 1f : 0f);

        public static float GetAxis(string axisName)
        {
            if (s_Axes.TryGetValue(axisName, out float v) && v != 0f) return v;
            switch (axisName)
            {
                case "Horizontal": return KeyAxis(KeyCode.A, KeyCode.D, KeyCode.LeftArrow, KeyCode.RightArrow);
                case "Vertical": return KeyAxis(KeyCode.S, KeyCode.W, KeyCode.DownArrow, KeyCode.UpArrow);
            }
            return v;
        }

        // ---- mouse ----

        public static Vector3 mousePosition => s_MousePosition;
    }

    public enum KeyCode
    {
        Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha9 = 57,
        A = 97, D = 100, F = 102, H = 104,
        R = 114, S = 115, W = 119, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282,
        LeftShift = 304,
        RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323,
    }
}
