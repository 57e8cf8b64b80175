// Stand-in for Unity's Instantiate (the engine is not available here): clones a GameObject hierarchy with its
// components. Script fields are copied as Unity's serializer would (public or [SerializeField], not
// [NonSerialized]); engine components copy all their state. Arrays and lists get new containers, and
// references to objects inside the cloned hierarchy are remapped to their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        /// <summary>Instantiate(original): the clone is a root object at the original's world position and rotation.</summary>
        internal static Object Clone(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                var copy = original.ShallowClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject Build(GameObject from, Transform newParent)
            {
                var ft = from.transform;
                var tt = ft is RectTransform ? new RectTransform() : new Transform();
                var go = new GameObject(from.name, tt) { tag = from.tag, layer = from.layer, m_ActiveSelf = from.m_ActiveSelf };
                map[from] = go;
                map[ft] = tt;
                tt.m_LocalPosition = ft.m_LocalPosition;
                tt.m_LocalRotation = ft.m_LocalRotation;
                tt.m_LocalScale = ft.m_LocalScale;
                if (ft is RectTransform fr && tt is RectTransform tr)
                {
                    tr.m_AnchorMin = fr.m_AnchorMin; tr.m_AnchorMax = fr.m_AnchorMax; tr.m_Pivot = fr.m_Pivot;
                    tr.m_SizeDelta = fr.m_SizeDelta; tr.m_AnchoredPosition = fr.m_AnchoredPosition; tr.m_LocalZ = fr.m_LocalZ;
                }
                if (newParent is not null) { tt.m_Parent = newParent; newParent.m_Children.Add(tt); }
                foreach (var c in from.m_Components)
                {
                    if (c is Transform || c.m_Destroyed) continue;
                    var nc = Engine.AddComponent(go, c.GetType(), false);
                    if (nc is null) continue;
                    map[c] = nc;
                    pairs.Add((c, nc));
                }
                foreach (var child in ft.m_Children) Build(child.gameObject, tt);
                return go;
            }

            var root = Build(source, null);
            foreach (var (from, to) in pairs)
            {
                if (from is Behaviour fb) ((Behaviour)to).m_Enabled = fb.m_Enabled;
                CopyFields(from, to, map);
            }
            root.name = source.name + "(Clone)";

            root.transform.position = source.transform.position;
            root.transform.rotation = source.transform.rotation;

            Engine.RefreshActive(root);
            return original is Component oc ? (Object)map[oc] : root;
        }

        static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (engineType) return true;
            if (f.IsPublic) return true;
            return f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == s_Engine;
                foreach (var f in t.GetFields(Fields))
                    if (IsSerialized(f, engineType)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null stays null in the clone here, while Unity's serializer gives a field
                // whose type is a [Serializable] class a new instance in the clone.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
            }
            var type = v.GetType();
            if (type.IsValueType) return v;
            if (depth > 8) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
                return list;
            }
            if (v is Events.UnityEventBase)
            {
                // Listeners added at run time are not part of a clone.
                try { return Activator.CreateInstance(type, true); } catch { return v; }
            }
            // The copy is made with the value's runtime type; Unity serializes by the field's
            // declared type, so in Unity a derived instance held in a base-typed field comes back
            // as the base type.
            if (type.IsSerializable && !(v is Delegate) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var copy = Activator.CreateInstance(type, true);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(Fields))
                        if (IsSerialized(f, t.Assembly == s_Engine)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            // A class that is not [Serializable], such as a Dictionary, ends up shared by the
            // original and the clone here; Unity does not serialize such a field, so in Unity the
            // clone keeps whatever its constructor or initializer gives.
            return v;
        }
    }
}
