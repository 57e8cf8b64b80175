// Stand-in for Unity's Canvas (UnityEngine): where UI is drawn. Nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1 }

    [RequireComponent(typeof(RectTransform))]
    public sealed partial class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;

        /// <summary>The nearest enabled Canvas on t or above it, or null.</summary>
        internal static Canvas Nearest(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var c = t.GetComponent<Canvas>();
                if (c != null && c.enabled) return c;
            }
            return null;
        }

        public bool isRootCanvas { get { return Nearest(transform.parent) == null; } }

        void OnEnable() { DriveRect(); }

        /// <summary>A root overlay canvas covers the screen: its rect is the screen's size, centred on it, so its children's
        /// world positions are screen pixels.</summary>
        internal void DriveRect()
        {
            var rt = transform as RectTransform;
            if (rt == null || renderMode != RenderMode.ScreenSpaceOverlay || !isRootCanvas) return;
            float s = scaleFactor > 0f ? scaleFactor : 1f;
            rt.localRotation = Quaternion.identity;
            rt.localScale = new Vector3(s, s, s);
            rt.anchorMin = rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(Screen.width / s, Screen.height / s);
            rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
        }
    }
}
