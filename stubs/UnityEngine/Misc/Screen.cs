// Stand-in for the display side of Unity: Screen (a 1920x1080 window unless a host sets otherwise),
// Cursor, immediate-mode GUI (draws nothing) and XR settings; they hold what the scripts set.
namespace UnityEngine
{
    public enum FullScreenMode { FullScreenWindow = 1, Windowed = 3 }

    public static partial class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;

        public static bool fullScreen
        {
            get { return fullScreenMode != FullScreenMode.Windowed; }
            set { fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed; }
        }

        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;

        /// <summary>
        /// The new size and mode apply at once here, and width and height can also be set directly.
        /// In Unity, Screen.width and Screen.height are read-only, and a resolution change takes
        /// effect only after the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1 }

    public enum CursorMode { Auto = 0 }

    public static partial class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public partial class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        public static void DrawTexture(Rect position, Texture image) { }
    }
}

namespace UnityEngine.XR
{
    public static partial class XRSettings
    {
        public static float eyeTextureResolutionScale { get; set; } = 1f;
    }
}
