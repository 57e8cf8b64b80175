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

        /// <summary>None for an overlay canvas (its rect positions are screen pixels); otherwise the canvas camera or the main camera.</summary>
        public override Camera eventCamera
        {
            get
            {
                var c = canvas;
                if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay) return null;
                if (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null) return null;
                return c.worldCamera != null ? c.worldCamera : Camera.main;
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
            int depth = 0;
            Collect(c.transform, true, drawn, ref depth);

            var hits = new List<Graphic>();
            foreach (var g in drawn)
            {
                if (!g.raycastTarget || g.rectTransform == null) continue;
                if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, point, cam)) continue;
                if (!g.Raycast(point, cam)) continue;
                hits.Add(g);
            }
            hits.Sort((a, b) => b.depth.CompareTo(a.depth));

            Ray ray = cam != null ? cam.ScreenPointToRay(point) : new Ray();
            foreach (var g in hits)
            {
                float distance = 0f;
                var t = g.transform;
                if (cam != null)
                {
                    Vector3 forward = t.rotation * Vector3.forward;
                    if (m_IgnoreReversedGraphics && Vector3.Dot(cam.transform.rotation * Vector3.forward, forward) <= 0f) continue;
                    float denom = Vector3.Dot(forward, ray.direction);
                    if (Mathf.Abs(denom) > 1e-6f) distance = Vector3.Dot(forward, t.position - ray.origin) / denom;
                    if (distance < 0f) continue;
                }
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = g.gameObject,
                    module = this,
                });
            }
        }

        /// <summary>The canvas's enabled Graphics on active objects in draw order (depth-first, later siblings on top); nested canvases are left to their own raycasters.</summary>
        private static void Collect(Transform t, bool isRoot, List<Graphic> drawn, ref int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            if (!isRoot)
            {
                var nested = t.GetComponent<Canvas>();
                if (nested != null && nested.enabled) return;
            }
            foreach (var g in t.GetComponents<Graphic>())
            {
                if (!g.enabled) continue;
                g.depth = depth++;
                drawn.Add(g);
            }
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), false, drawn, ref depth);
        }
    }
}
