// Stand-in for Unity's physics (the engine is not available here), kept plain: colliders are axis-aligned
// boxes in world space (their local shape through the transform); each physics step sends
// OnTrigger*/OnCollision* Enter/Stay/Exit when two enabled colliders on active objects start, continue or stop
// overlapping; Physics.Raycast/SphereCast test those boxes. Rigidbody holds its state (velocity,
// forces change it) but nothing is simulated; CharacterController moves and stands on the colliders below it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    [Flags] public enum CollisionFlags { None = 0, Below = 4 }

    public partial class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => m_GameObject?.GetComponentInParent<Rigidbody>(true);

        /// <summary>The collider's box in its transform's local space.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

        /// <summary>The world-space axis-aligned box around the local box's eight corners.</summary>
        public Bounds bounds
        {
            get
            {
                LocalBox(out var c, out var s);
                var t = transform;
                var h = s * 0.5f;
                var b = new Bounds(t.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
                return b;
            }
        }

        internal bool IsLive => !m_Destroyed && m_Enabled && m_GameObject is not null && m_GameObject.m_ActiveState;
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public partial class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// The sphere is tested as its enclosing cube in contacts, casts and Move, so it reaches
        /// things near the cube's corners that Unity's round sphere misses.
        /// </summary>
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (2f * radius); }
    }

    public partial class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>0, 1, 2 = the X, Y, Z axis.</summary>
        public int direction { get; set; } = 1;
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            float d = 2f * radius, h = Mathf.Max(height, d);
            // The capsule is likewise a plain box with no rounded ends: radius 0.5 and height 2 on
            // Y give 1 × 2 × 1.
            s = new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
        }
    }

    public partial class MeshCollider : Collider
    {
        /// <summary>Without meshes, the collider is a unit box (a plane or quad for those primitives) scaled by the transform.</summary>
        internal Vector3 m_LocalSize = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = Vector3.zero; s = m_LocalSize; }
    }

    public partial class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            float d = 2f * radius;
            s = new Vector3(d, Mathf.Max(height, d), d);
        }

        /// <summary>Moves by motion; a downward move stops on the top of the highest solid collider below.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var t = transform;
            Vector3 start = t.position;
            var before = bounds;
            t.position = start + motion;
            var after = bounds;
            var flags = CollisionFlags.None;
            Collider ground = null;
            float top = float.NegativeInfinity;
            // Unlike Unity's controller, sideways and upward motion passes through colliders; only
            // a move with no upward part snaps onto a top at most stepOffset above the old bottom
            // and at most skinWidth below the new one (old bottom 0, move −0.5: tops from −0.58 to
            // 0.3 count).
            if (motion.y <= 0f)
            {
                foreach (var c in Physics.LiveColliders())
                {
                    if (c.isTrigger || c.m_GameObject == m_GameObject) continue;
                    var b = c.bounds;
                    if (b.max.x < after.min.x || b.min.x > after.max.x || b.max.z < after.min.z || b.min.z > after.max.z) continue;
                    float y = b.max.y;
                    if (y <= before.min.y + stepOffset + 1e-4f && y >= after.min.y - skinWidth && y > top) { top = y; ground = c; }
                }
                if (ground != null)
                {
                    t.position += new Vector3(0f, top - after.min.y, 0f);
                    flags |= CollisionFlags.Below;
                }
            }
            isGrounded = (flags & CollisionFlags.Below) != 0;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? (t.position - start) / dt : Vector3.zero;
            if (ground != null)
            {
                var hit = new ControllerColliderHit
                {
                    collider = ground,
                    point = new Vector3(t.position.x, top, t.position.z)
                };
                // OnControllerColliderHit is sent only for that ground collider, with just
                // collider and point set, while Unity reports each collider the move touches.
                Messages.SendToObject(m_GameObject, "OnControllerColliderHit", hit);
            }
            return flags;
        }
    }

    public partial class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        /// <summary>
        /// The rotation is set at once; Unity applies MoveRotation in the next physics step.
        /// </summary>
        public void MoveRotation(Quaternion r) => transform.rotation = r;

        static Vector3 Delta(Vector3 f, ForceMode mode, float m)
        {
            switch (mode)
            {
                case ForceMode.Force: return f / m * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f / m;
                default: return f;
            }
        }

        /// <summary>
        /// The velocity changes at once, where Unity gathers forces and applies them in the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Delta(force, mode, mass); }
        /// <summary>
        /// The position is ignored, so no torque results, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => AddForce(force, mode);
    }

    public partial class Collision
    {
        internal Collider m_Other;
        public GameObject gameObject => m_Other?.gameObject;
        public Transform transform => m_Other?.transform;
    }

    public partial struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Normal;
        internal float m_Distance;

        public Collider collider => m_Collider;
        public Vector3 normal { get => m_Normal; set => m_Normal = value; }
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
    }

    public partial class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        static Dictionary<(Collider, Collider), bool> s_Contacts = new Dictionary<(Collider, Collider), bool>();

        internal static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var go in Engine.AllGameObjects())
            {
                if (!go.m_ActiveState) continue;
                foreach (var c in go.m_Components)
                    if (c is Collider col && col.IsLive) list.Add(col);
            }
            return list;
        }

        // ---- queries ----

        /// <summary>Ray against a box: distance to the entry point and the face normal; false if the origin is inside.</summary>
        internal static bool RayBox(Vector3 origin, Vector3 dir, Bounds b, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            Vector3 min = b.min, max = b.max;
            for (int i = 0; i < 3; i++)
            {
                float o = origin[i], d = dir[i];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                float s = -1f;
                if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0f) return false;
            distance = tmin;
            var n = Vector3.zero;
            n[axis] = sign;
            normal = n;
            return true;
        }

        static bool HitsTriggers(QueryTriggerInteraction q) => q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f) return hits;
            var dir = direction.normalized;
            bool triggers = HitsTriggers(q);
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.m_GameObject.layer)) == 0 || (c.isTrigger && !triggers)) continue;
                var b = c.bounds;
                // Growing the box by the radius on each side keeps square corners, so near box
                // edges a sphere cast hits sooner than in Unity.
                if (radius > 0f) b.Expand(2f * radius);
                if (!RayBox(origin, dir, b, out float d, out Vector3 n) || d > maxDistance) continue;
                hits.Add(new RaycastHit { m_Collider = c, m_Distance = d, m_Normal = n });
            }
            hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
            return hits;
        }

        static bool First(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction), out hitInfo);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(Cast(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction), out hitInfo);

        // ---- contacts (PlayerLoop's physics phase) ----

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;

        internal static void Step()
        {
            var cols = LiveColliders();
            var boxes = new Bounds[cols.Count];
            for (int i = 0; i < cols.Count; i++) boxes[i] = cols[i].bounds;
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (ReferenceEquals(a.m_GameObject, b.m_GameObject) || !Overlap(boxes[i], boxes[j])) continue;
                    var ra = a.attachedRigidbody;
                    if (ra != null && ReferenceEquals(ra, b.attachedRigidbody)) continue;
                    // Any two overlapping live colliders form a contact here, touching faces
                    // included, even when neither has a Rigidbody; Unity needs a Rigidbody on at
                    // least one of them.
                    now[(a, b)] = a.isTrigger || b.isTrigger;
                }
            var before = s_Contacts;
            s_Contacts = now;
            foreach (var kv in before)
            {
                var (a, b) = kv.Key;
                if (!a.IsLive || !b.IsLive) continue;
                if (!now.TryGetValue(kv.Key, out bool trig) || trig != kv.Value) Send(a, b, kv.Value, "Exit");
            }
            foreach (var kv in now)
            {
                var (a, b) = kv.Key;
                if (!a.IsLive || !b.IsLive) continue;
                bool stay = before.TryGetValue(kv.Key, out bool trig) && trig == kv.Value;
                Send(a, b, kv.Value, stay ? "Stay" : "Enter");
            }
        }

        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            SendTo(a, b, trigger, phase);
            if (a.IsLive && b.IsLive) SendTo(b, a, trigger, phase);
        }

        static void SendTo(Collider self, Collider other, bool trigger, string phase)
        {
            // The Collision carries only the other collider; Unity also fills in contacts and
            // relative velocity.
            object arg = trigger ? other : new Collision { m_Other = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            var go = self.m_GameObject;
            Messages.SendToObject(go, message, arg);
            var rb = self.attachedRigidbody;
            if (rb != null && !ReferenceEquals(rb.m_GameObject, go) && rb.m_GameObject.m_ActiveState)
                Messages.SendToObject(rb.m_GameObject, message, arg);
        }

        internal static void Reset()
        {
            s_Contacts.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
            queriesHitTriggers = true;
        }
    }
}
