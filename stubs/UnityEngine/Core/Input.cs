// Stand-in for UnityEngine.Input (the engine is not available here): the devices are a state the host sets
// (SetKey, SetMouseButton, SetMousePosition, SetAxis, SetTouches); PlayerLoop.Step turns changes into
// Down/Up edges that last exactly one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public TouchType type { get; set; }
    }

    public partial class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_PressedSinceFrame = new HashSet<KeyCode>(), s_ReleasedSinceFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Vector3 s_MousePosition;
        static Touch[] s_Touches = new Touch[0];

        // ---- host side ----

        /// <summary>Presses (down = true) or releases a key; the edge is seen during the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && s_Held.Add(key)) s_PressedSinceFrame.Add(key);
            else if (!down && s_Held.Remove(key)) s_ReleasedSinceFrame.Add(key);
        }

        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);
        public static void SetMousePosition(Vector3 p) => s_MousePosition = p;

        /// <summary>Sets an axis value until set again ("Mouse ScrollWheel" also feeds mouseScrollDelta.y).</summary>
        public static void SetAxis(string name, float value) => s_Axes[name] = value;

        public static void SetTouches(params Touch[] touches) => s_Touches = touches ?? new Touch[0];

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
            s_Touches = new Touch[0];
        }

        // ---- keys ----

        public static bool GetKey(KeyCode key) => s_Held.Contains(key) || s_Down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool GetKey(string name) => GetKey(KeyFromName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        public static bool anyKey => s_Held.Count > 0 || s_Down.Count > 0;
        public static bool anyKeyDown => s_Down.Count > 0;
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

        static KeyCode KeyFromName(string name)
        {
            if (name == null) throw new ArgumentException("Input Key named: null is unknown");
            var n = name.Trim().ToLowerInvariant();
            switch (n)
            {
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "escape": return KeyCode.Escape;
                case "tab": return KeyCode.Tab;
                case "backspace": return KeyCode.Backspace;
                case "delete": return KeyCode.Delete;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
            }
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int b)) return KeyCode.Mouse0 + b;
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return (KeyCode)n[0];
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            if (n.StartsWith("[") && n.EndsWith("]") && n.Length == 3 && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
            if (n.StartsWith("f") && int.TryParse(n.Substring(1), out int f) && f >= 1 && f <= 15) return KeyCode.F1 + (f - 1);
            if (Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        // ---- axes and virtual buttons (the default input manager) ----

        static readonly Dictionary<string, KeyCode[]> s_Buttons = new Dictionary<string, KeyCode[]>
        {
            { "Fire1", new[] { KeyCode.LeftControl, KeyCode.Mouse0 } },
            { "Fire2", new[] { KeyCode.LeftAlt, KeyCode.Mouse1 } },
            { "Fire3", new[] { KeyCode.LeftShift, KeyCode.Mouse2 } },
            { "Jump", new[] { KeyCode.Space } },
            { "Submit", new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Space } },
            { "Cancel", new[] { KeyCode.Escape } },
        };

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

        public static float GetAxisRaw(string axisName)
        {
            float v = GetAxis(axisName);
            return s_Axes.ContainsKey(axisName) ? v : Math.Sign(v);
        }

        static bool Button(string name, Func<KeyCode, bool> test, bool axisHeld)
        {
            if (s_Buttons.TryGetValue(name, out var keys))
                foreach (var k in keys) if (test(k)) return true;
            return axisHeld && s_Axes.TryGetValue(name, out float v) && v != 0f;
        }

        public static bool GetButton(string buttonName) => Button(buttonName, GetKey, true);
        public static bool GetButtonDown(string buttonName) => Button(buttonName, GetKeyDown, false);
        public static bool GetButtonUp(string buttonName) => Button(buttonName, GetKeyUp, false);

        public static void ResetInputAxes() => s_Axes.Clear();

        // ---- mouse and touch ----

        public static Vector3 mousePosition => s_MousePosition;
        public static Vector2 mouseScrollDelta => new Vector2(0f, s_Axes.TryGetValue("Mouse ScrollWheel", out float v) ? v : 0f);
        public static bool mousePresent => true;
        public static bool touchSupported => s_Touches.Length > 0;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Touch GetTouch(int index) => s_Touches[index];
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263,
        Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269,
        KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        F13 = 294, F14 = 295, F15 = 296,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333,
    }
}
