// Stand-in for Unity's physics (the engine is not available here), kept plain: colliders are axis-aligned
// boxes in world space (their local shape through the transform); each physics step sends
// OnTrigger*/OnCollision* Enter/Stay/Exit when two enabled colliders on active objects start, continue or stop
// overlapping; Physics.Raycast/RaycastAll/SphereCast test those boxes. Rigidbody holds its state (velocity,
// forces change it) but nothing is simulated; CharacterController moves and stands on the colliders below it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2, ContinuousSpeculative = 3 }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public partial class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
        public float dynamicFriction { get; set; } = 0.6f;
        public float staticFriction { get; set; } = 0.6f;
        public float bounciness { get; set; }
    }

    public partial class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }
        public float contactOffset { get; set; } = 0.01f;
        public PhysicMaterial material { get; set; }
        public PhysicMaterial sharedMaterial { get => material; set => material = value; }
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

        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!Physics.RayBox(ray.origin, ray.direction, bounds, out float d, out Vector3 n) || d > maxDistance) return false;
            hitInfo = new RaycastHit { m_Collider = this, m_Distance = d, m_Point = ray.GetPoint(d), m_Normal = n };
            return true;
        }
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
            s = new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
        }
    }

    public partial class MeshCollider : Collider
    {
        /// <summary>Without meshes, the collider is a unit box (a plane or quad for those primitives) scaled by the transform.</summary>
        internal Vector3 m_LocalSize = Vector3.one;
        public bool convex { get; set; }
        public bool inflateMesh { get; set; }
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = Vector3.zero; s = m_LocalSize; }
    }

    public partial class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public float minMoveDistance { get; set; } = 0.001f;
        public bool detectCollisions { get; set; } = true;
        public bool enableOverlapRecovery { get; set; } = true;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        float m_FallSpeed;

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
            collisionFlags = flags;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? (t.position - start) / dt : Vector3.zero;
            if (ground != null)
            {
                var hit = new ControllerColliderHit
                {
                    controller = this, collider = ground, moveDirection = motion.normalized, moveLength = motion.magnitude,
                    point = new Vector3(t.position.x, top, t.position.z), normal = Vector3.up
                };
                Messages.SendToObject(m_GameObject, "OnControllerColliderHit", hit, true);
            }
            return flags;
        }

        /// <summary>Moves at speed (units per second) horizontally, with gravity; returns isGrounded.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            float dt = Time.deltaTime;
            m_FallSpeed = isGrounded ? 0f : m_FallSpeed + Physics.gravity.y * dt;
            Move(new Vector3(speed.x, 0f, speed.z) * dt + new Vector3(0f, m_FallSpeed * dt, 0f));
            if (isGrounded) m_FallSpeed = 0f;
            return isGrounded;
        }
    }

    public partial class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
        public float moveLength { get; internal set; }
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);
        public float maxAngularVelocity { get; set; } = 7f;
        public float sleepThreshold { get; set; } = 0.005f;
        public int solverIterations { get; set; } = 6;
        bool m_Sleeping;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void Sleep() => m_Sleeping = true;
        public void WakeUp() => m_Sleeping = false;
        public bool IsSleeping() => m_Sleeping;
        public void SetDensity(float density) { }
        public void ResetCenterOfMass() => centerOfMass = Vector3.zero;
        public void ResetInertiaTensor() { }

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

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) { velocity += Delta(force, mode, mass); m_Sleeping = false; } }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force) => AddForce(transform.TransformDirection(force));
        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.TransformDirection(force), mode);
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => AddForce(force, mode);
        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
        public void AddTorque(Vector3 torque, ForceMode mode) { if (!isKinematic) angularVelocity += Delta(torque, mode, mass); }
        public void AddRelativeTorque(Vector3 torque) => AddTorque(transform.TransformDirection(torque));
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => AddTorque(transform.TransformDirection(torque), mode);

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) =>
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) =>
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var d = position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            AddForce((dist > 0f ? d / dist : Vector3.up) * explosionForce * k, mode);
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity;
        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            var c = GetComponentInChildren<Collider>();
            return c != null ? c.ClosestPointOnBounds(position) : this.position;
        }
    }

    public partial struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
        public float separation { get; internal set; }
    }

    public partial class Collision
    {
        internal Collider m_Other;
        internal ContactPoint[] m_Contacts;
        public Collider collider => m_Other;
        public GameObject gameObject => m_Other?.gameObject;
        public Transform transform => m_Other?.transform;
        public Rigidbody rigidbody => m_Other?.attachedRigidbody;
        public Vector3 relativeVelocity { get; internal set; }
        public Vector3 impulse { get; internal set; }
        public ContactPoint[] contacts => m_Contacts;
        public int contactCount => m_Contacts.Length;
        public ContactPoint GetContact(int index) => m_Contacts[index];
        public int GetContacts(ContactPoint[] contacts)
        {
            int n = Math.Min(contacts.Length, m_Contacts.Length);
            Array.Copy(m_Contacts, contacts, n);
            return n;
        }
    }

    public partial struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point, m_Normal;
        internal float m_Distance;

        public Collider collider => m_Collider;
        public Vector3 point { get => m_Point; set => m_Point = value; }
        public Vector3 normal { get => m_Normal; set => m_Normal = value; }
        public float distance { get => m_Distance; set => m_Distance = value; }
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
        public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
        public Vector3 barycentricCoordinate { get; set; }
        public int triangleIndex => -1;
        public Vector2 textureCoord => Vector2.zero;
        public Vector2 textureCoord2 => Vector2.zero;
        public Vector2 lightmapCoord => Vector2.zero;
    }

    public partial class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesHitBackfaces { get; set; }
        public static bool autoSimulation { get; set; } = true;
        public static float bounceThreshold { get; set; } = 2f;
        public static float defaultContactOffset { get; set; } = 0.01f;

        static readonly HashSet<(int, int)> s_Ignored = new HashSet<(int, int)>();
        static readonly HashSet<(int, int)> s_IgnoredLayers = new HashSet<(int, int)>();
        static Dictionary<(Collider, Collider), bool> s_Contacts = new Dictionary<(Collider, Collider), bool>();

        static (int, int) Key(int a, int b) => a < b ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            var k = Key(collider1.GetInstanceID(), collider2.GetInstanceID());
            if (ignore) s_Ignored.Add(k); else s_Ignored.Remove(k);
        }
        public static bool GetIgnoreCollision(Collider collider1, Collider collider2) =>
            s_Ignored.Contains(Key(collider1.GetInstanceID(), collider2.GetInstanceID()));
        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            var k = Key(layer1, layer2);
            if (ignore) s_IgnoredLayers.Add(k); else s_IgnoredLayers.Remove(k);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_IgnoredLayers.Contains(Key(layer1, layer2));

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
                if (radius > 0f) b.Expand(2f * radius);
                if (!RayBox(origin, dir, b, out float d, out Vector3 n) || d > maxDistance) continue;
                var p = origin + dir * d;
                hits.Add(new RaycastHit { m_Collider = c, m_Distance = d, m_Point = radius > 0f ? p - n * radius : p, m_Normal = n });
            }
            hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
            return hits;
        }

        static bool First(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction).Count > 0;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction), out hitInfo);
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(start, end - start, (end - start).magnitude, layerMask, queryTriggerInteraction);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, queryTriggerInteraction);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(Cast(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction), out hitInfo);
        public static bool SphereCast(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction).Count > 0;
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction), out hitInfo);
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction).ToArray();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var list = new List<Collider>();
            bool triggers = HitsTriggers(queryTriggerInteraction);
            foreach (var c in LiveColliders())
                if ((layerMask & (1 << c.m_GameObject.layer)) != 0 && (!c.isTrigger || triggers) && c.bounds.SqrDistance(position) <= radius * radius)
                    list.Add(c);
            return list.ToArray();
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var list = new List<Collider>();
            var box = new Bounds(center, halfExtents * 2f);
            bool triggers = HitsTriggers(queryTriggerInteraction);
            foreach (var c in LiveColliders())
                if ((layerMask & (1 << c.m_GameObject.layer)) != 0 && (!c.isTrigger || triggers) && c.bounds.Intersects(box))
                    list.Add(c);
            return list.ToArray();
        }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) => OverlapBox(center, halfExtents, Quaternion.identity);

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            OverlapSphere(position, radius, layerMask, queryTriggerInteraction).Length > 0;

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
                    if (s_Ignored.Contains(Key(a.GetInstanceID(), b.GetInstanceID())) || s_IgnoredLayers.Contains(Key(a.m_GameObject.layer, b.m_GameObject.layer))) continue;
                    var ra = a.attachedRigidbody;
                    if (ra != null && ReferenceEquals(ra, b.attachedRigidbody)) continue;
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
            object arg;
            if (trigger) arg = other;
            else
            {
                Bounds sb = self.bounds, ob = other.bounds;
                var min = Vector3.Max(sb.min, ob.min);
                var max = Vector3.Min(sb.max, ob.max);
                var d = sb.center - ob.center;
                var pen = max - min;
                int axis = pen.x <= pen.y && pen.x <= pen.z ? 0 : pen.y <= pen.z ? 1 : 2;
                var n = Vector3.zero;
                n[axis] = d[axis] >= 0f ? 1f : -1f;
                var rs = self.attachedRigidbody;
                var ro = other.attachedRigidbody;
                arg = new Collision
                {
                    m_Other = other,
                    m_Contacts = new[] { new ContactPoint { point = (min + max) * 0.5f, normal = n, thisCollider = self, otherCollider = other, separation = -pen[axis] } },
                    relativeVelocity = (ro != null ? ro.velocity : Vector3.zero) - (rs != null ? rs.velocity : Vector3.zero)
                };
            }
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            var go = self.m_GameObject;
            Messages.SendToObject(go, message, arg, true);
            var rb = self.attachedRigidbody;
            if (rb != null && !ReferenceEquals(rb.m_GameObject, go) && rb.m_GameObject.m_ActiveState)
                Messages.SendToObject(rb.m_GameObject, message, arg, true);
        }

        internal static void Reset()
        {
            s_Contacts.Clear();
            s_Ignored.Clear();
            s_IgnoredLayers.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
            queriesHitTriggers = true;
        }
    }
}
