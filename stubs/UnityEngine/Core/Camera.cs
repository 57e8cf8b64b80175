// Stand-in for UnityEngine.Camera (the engine is not available here): projection settings and the
// screen/viewport/world conversions (perspective or orthographic, screen size from Screen); and the
// OnMouse* messages sent each frame to the collider under the mouse, seen from Camera.main.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only Skybox is defined here; Unity's CameraClearFlags also has SolidColor (with its alias
    /// Color), Depth and Nothing.
    /// </summary>
    public enum CameraClearFlags { Skybox = 1 }
    /// <summary>
    /// Only two values are defined here; Unity's RenderingPath also has VertexLit, Forward and
    /// DeferredLighting.
    /// </summary>
    public enum RenderingPath { UsePlayerSettings = -1, DeferredShading = 3 }

    public partial class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float depth { get; set; }
        public RenderTexture targetTexture { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public bool useOcclusionCulling { get; set; } = true;
        public bool allowHDR { get; set; } = true;
        [Obsolete] public bool hdr { get => allowHDR; set => allowHDR = value; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        float? m_Aspect;
        public float aspect { get => m_Aspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_Aspect = value; }

        float TargetWidth => targetTexture != null ? targetTexture.width : Screen.width;
        float TargetHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public Rect pixelRect
        {
            get => new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight);
            set => rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight);
        }
        public int pixelWidth => (int)(rect.width * TargetWidth);
        public int pixelHeight => (int)(rect.height * TargetHeight);

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var o in Engine.FindLive(typeof(Camera), false))
                    if (o is Camera c && c.m_Enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // ---- conversions ----

        float TanHalfFov => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        /// <summary>Camera-space point (x right, y up, z forward) for a viewport point at depth z.</summary>
        Vector3 ViewportToLocal(Vector3 v, float z)
        {
            float nx = 2f * v.x - 1f, ny = 2f * v.y - 1f;
            if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
            return new Vector3(nx * TanHalfFov * aspect * z, ny * TanHalfFov * z, z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            var r = pixelRect;
            return new Vector3(r.width > 0 ? (p.x - r.x) / r.width : 0f, r.height > 0 ? (p.y - r.y) / r.height : 0f, p.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            var r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + transform.rotation * ViewportToLocal(v, v.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            if (orthographic)
                return new Vector3(0.5f + l.x / (2f * orthographicSize * aspect), 0.5f + l.y / (2f * orthographicSize), l.z);
            if (Math.Abs(l.z) < 1e-9f) return new Vector3(0.5f, 0.5f, 0f);
            return new Vector3(0.5f + l.x / (2f * TanHalfFov * aspect * l.z), 0.5f + l.y / (2f * TanHalfFov * l.z), l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));

        public Ray ViewportPointToRay(Vector3 v)
        {
            var rot = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + rot * ViewportToLocal(v, nearClipPlane), rot * Vector3.forward);
            var local = ViewportToLocal(v, 1f);
            return new Ray(transform.position + rot * (local * nearClipPlane), rot * local);
        }

        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
    }

    /// <summary>Unity's mouse events (OnMouseEnter/Over/Exit/Down/Drag/Up/UpAsButton), once per frame before Update.</summary>
    internal static class MouseEvents
    {
        static GameObject s_Hover, s_Down;

        internal static void Run()
        {
            var cam = Camera.main;
            GameObject hit = null;
            if (cam != null)
            {
                var ray = cam.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out RaycastHit h, cam.farClipPlane, cam.cullingMask & cam.eventMask & Physics.DefaultRaycastLayers))
                    hit = h.collider.gameObject;
            }
            if (s_Hover != null && !ReferenceEquals(s_Hover, hit)) Send(s_Hover, "OnMouseExit");
            if (hit != null && !ReferenceEquals(s_Hover, hit)) Send(hit, "OnMouseEnter");
            s_Hover = hit;
            if (hit != null) Send(hit, "OnMouseOver");

            if (Input.GetMouseButtonDown(0))
            {
                s_Down = hit;
                if (hit != null) Send(hit, "OnMouseDown");
            }
            else if (s_Down != null && Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0)) Send(s_Down, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && s_Down != null)
            {
                var down = s_Down;
                s_Down = null;
                Send(down, "OnMouseUp");
                if (ReferenceEquals(down, hit)) Send(down, "OnMouseUpAsButton");
            }
        }

        static void Send(GameObject go, string message)
        {
            if (go && go.m_ActiveState) Messages.SendToObject(go, message, null);
        }

        internal static void Reset() { s_Hover = null; s_Down = null; }
    }
}
