// Stand-in for Unity's Canvas and CanvasGroup (UnityEngine): where UI is drawn and which parts take input. Nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    /// <summary>A filter a Graphic's raycast asks on its object and parents.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed partial class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public int renderOrder { get { return 0; } }

        /// <summary>The nearest enabled Canvas above this one, or null.</summary>
        private Canvas parentCanvas
        {
            get
            {
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public bool isRootCanvas { get { return parentCanvas == null; } }

        public Canvas rootCanvas
        {
            get
            {
                var root = this;
                for (var c = parentCanvas; c != null; c = c.parentCanvas) root = c;
                return root;
            }
        }

        public static void ForceUpdateCanvases() { }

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

    /// <summary>Fades and gates the UI under it: alpha, interactable, blocksRaycasts.</summary>
    public sealed partial class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        private float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }
}
