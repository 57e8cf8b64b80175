// Stand-in for UnityEngine.Object (the engine is not available here): names, instance ids, Unity's null
// semantics for destroyed objects, Destroy at the end of the frame, Instantiate cloning a hierarchy,
// DontDestroyOnLoad and FindObject(s)OfType over the live scene objects.
using System;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextId;
        int m_InstanceId = --s_NextId;
        string m_Name = "";
        internal bool m_Destroyed;

        public string name { get => GetObjectName(); set => SetObjectName(value); }
        internal virtual string GetObjectName() => m_Name;
        internal virtual void SetObjectName(string value) => m_Name = value ?? "";

        public override int GetHashCode() => m_InstanceId;

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && m_Destroyed;
        }

        public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

        static bool Same(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) => Same(a, b);
        public static bool operator !=(Object a, Object b) => !Same(a, b);
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;

        // ---- destruction ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Engine.QueueDestroy(obj, Time.time + Math.Max(0f, t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!go) return;
            if (go.transform.m_Parent is not null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_Scene = SceneManagement.SceneManager.DontDestroyOnLoadScene;
        }

        // ---- finding ----

        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in Engine.FindLive(type, false)) return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = Engine.FindLive(typeof(T), false);
            var result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)list[i];
            return result;
        }

        // ---- instantiation ----

        public static Object Instantiate(Object original) => Cloner.Clone(original);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>Memberwise copy for objects that are neither GameObjects nor Components (materials, assets).</summary>
        internal Object ShallowClone()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceId = --s_NextId;
            copy.m_Destroyed = false;
            return copy;
        }

        /// <summary>Called once when the object is destroyed (after OnDestroy for behaviours).</summary>
        internal virtual void OnEngineDestroy() { }
    }
}
