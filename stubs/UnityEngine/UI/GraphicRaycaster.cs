// Stand-in for Unity's GraphicRaycaster: the active raycast-target Graphics of its Canvas under a screen point, topmost first.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public partial class GraphicRaycaster : BaseRaycaster
    {
        [SerializeField] private bool m_IgnoreReversedGraphics = true;

        private Canvas canvas { get { return GetComponent<Canvas>(); } }

        /// <summary>None for an overlay canvas (its rect positions are screen pixels), else the canvas's camera (none when unset).</summary>
        public override Camera eventCamera
        {
            get
            {
                var c = canvas;
                return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera;
            }
        }

        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var c = canvas;
            if (c == null || !c.enabled) return;
            c.DriveRect();
            var cam = eventCamera;
            Vector2 point = eventData.position;

            var drawn = new List<Graphic>();
            Collect(c.transform, true, drawn);

            // Topmost (drawn last) first. The rect test also drops graphics behind the camera.
            for (int i = drawn.Count - 1; i >= 0; i--)
            {
                var g = drawn[i];
                if (!g.raycastTarget || !RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, point, cam)) continue;
                if (cam != null && m_IgnoreReversedGraphics
                    && Vector3.Dot(cam.transform.rotation * Vector3.forward, g.transform.rotation * Vector3.forward) <= 0f) continue;
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = g.gameObject,
                    module = this,
                });
            }
        }

        /// <summary>The canvas's enabled Graphics on active objects in draw order (depth-first, later siblings on top); nested canvases are left to their own raycasters.</summary>
        private static void Collect(Transform t, bool isRoot, List<Graphic> drawn)
        {
            if (!t.gameObject.activeInHierarchy) return;
            if (!isRoot)
            {
                var nested = t.GetComponent<Canvas>();
                if (nested != null && nested.enabled) return;
            }
            foreach (var g in t.GetComponents<Graphic>())
                if (g.enabled) drawn.Add(g);
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), false, drawn);
        }
    }
}
