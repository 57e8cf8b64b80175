// Stand-in for UnityEngine.GameObject (the engine is not available here): a component list, activation
// (driving Awake/OnEnable/OnDisable), tag and layer, Find by name or path, FindGameObjectsWithTag, SendMessage,
// CreatePrimitive and the scene the object belongs to.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    /// <summary>
    /// Cube, which is value 3 in Unity, is not declared here. A value cast from 3 reaches the
    /// default branch of CreatePrimitive and gets a BoxCollider.
    /// </summary>
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Plane = 4, Quad = 5 }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>Whether the lifecycle currently treats this object as active in the hierarchy.</summary>
        internal bool m_ActiveState;
        internal SceneData m_Scene;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Scene = SceneManager.ActiveSceneData;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            var t = rect ? new RectTransform() : new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            Engine.Register(this);
            m_ActiveState = true;
            foreach (var c in components)
                if (c != typeof(Transform) && c != typeof(RectTransform)) AddComponent(c);
        }

        /// <summary>Builds an object without running any lifecycle (used by Instantiate).</summary>
        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            m_Scene = SceneManager.ActiveSceneData;
            transform.m_GameObject = this;
            m_Components.Add(transform);
            Engine.Register(this);
            m_ActiveState = false;
        }

        public GameObject gameObject => this;
        public Transform transform => m_Components.Count > 0 ? (Transform)m_Components[0] : null;

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Destroyed && m_ActiveSelf && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.RefreshActive(this);
        }

        /// <summary>
        /// Any string is accepted as a tag here, and null or empty becomes Untagged. Unity throws a
        /// UnityException when the tag is not defined in the tag manager, and its CompareTag logs
        /// an error for an undefined tag, where the one below just returns false.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        public bool CompareTag(string tag) => m_Tag == tag;
        /// <summary>
        /// Any int is stored as the layer in this stub; Unity only accepts layers 0 to 31 and logs
        /// an error otherwise.
        /// </summary>
        public int layer { get; set; }

        // ---- components ----

        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType, true);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() => Cast<T>(Collect(typeof(T), false, false, false));

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var list = Collect(type, true, false, includeInactive, true);
            return list.Count > 0 ? list[0] : null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public T[] GetComponentsInChildren<T>() => Cast<T>(Collect(typeof(T), true, false, false));
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(Collect(typeof(T), true, false, includeInactive));

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            var list = Collect(type, false, true, includeInactive, true);
            return list.Count > 0 ? list[0] : null;
        }
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        static T[] Cast<T>(List<Component> list)
        {
            var a = new T[list.Count];
            for (int i = 0; i < a.Length; i++) a[i] = (T)(object)list[i];
            return a;
        }

        List<Component> Collect(Type type, bool children, bool parents, bool includeInactive, bool firstOnly = false)
        {
            var result = new List<Component>();
            void Take(GameObject go)
            {
                if ((children || parents) && !includeInactive && !go.activeInHierarchy) return;
                foreach (var c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) { result.Add(c); if (firstOnly) return; }
            }
            void Down(GameObject go)
            {
                if (firstOnly && result.Count > 0) return;
                Take(go);
                foreach (var child in go.transform.m_Children.ToArray()) Down(child.gameObject);
            }
            if (children) Down(this);
            else if (parents)
                for (var t = transform; t is not null && !(firstOnly && result.Count > 0); t = t.m_Parent) Take(t.gameObject);
            else Take(this);
            return result;
        }

        // ---- messages ----

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = activeInHierarchy && Messages.SendToObject(this, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.m_Parent;
                    ok = t is not null && t.gameObject.name == parts[i];
                }
                if (ok && rooted && t.m_Parent is not null) ok = false;
                if (ok) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var go in Engine.AllGameObjects())
                if (go.activeInHierarchy && go.m_Tag == tag) list.Add(go);
            return list.ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // Only a MeshRenderer and a collider are added here; Unity's primitives also get a
            // MeshFilter holding the built-in mesh.
            go.AddComponent<MeshRenderer>();
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Plane: go.AddComponent<MeshCollider>().m_LocalSize = new Vector3(10f, 0f, 10f); break;
                case PrimitiveType.Quad: go.AddComponent<MeshCollider>().m_LocalSize = new Vector3(1f, 1f, 0f); break;
                default: go.AddComponent<BoxCollider>(); break;
            }
            return go;
        }
    }
}
