// Stand-in for UnityEngine.JsonUtility: JSON to objects the way Unity's serializer sees them
// (public fields and [SerializeField] private ones, nested classes/structs, arrays and List<T>; no
// properties, dictionaries or object references), parsed with System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        const int MaxDepth = 10;

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            // No check rejects types derived from UnityEngine.Object, such as MonoBehaviour or
            // ScriptableObject, so they are created and filled here, unlike Unity, whose FromJson
            // throws an ArgumentException for them.
            object target = Activator.CreateInstance(type, true);
            using (var doc = Parse(json))
                return ReadObject(doc.RootElement, target, 0);
        }

        static JsonDocument Parse(string json)
        {
            try { return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.Name.Contains("<")) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (IsSerializable(f.FieldType)) yield return f;
                }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || t == typeof(object)) return false;
            return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        static bool IsElement(Type t)
        {
            return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);
        }

        // ---- reading ----

        static object ReadObject(JsonElement e, object target, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object || depth > MaxDepth) return target;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (!e.TryGetProperty(f.Name, out JsonElement v)) continue;
                f.SetValue(target, ReadValue(v, f.FieldType, f.GetValue(target), depth));
            }
            return target;
        }

        static object ReadValue(JsonElement e, Type type, object current, int depth)
        {
            if (type == typeof(string))
            {
                switch (e.ValueKind)
                {
                    case JsonValueKind.String: return e.GetString();
                    case JsonValueKind.Null: return null;
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return e.GetRawText();
                    default: return current;
                }
            }
            if (type == typeof(bool))
            {
                if (e.ValueKind == JsonValueKind.True) return true;
                if (e.ValueKind == JsonValueKind.False) return false;
                if (e.ValueKind == JsonValueKind.Number) return e.GetDouble() != 0;
                if (e.ValueKind == JsonValueKind.String && bool.TryParse(e.GetString(), out bool b)) return b;
                return current;
            }
            if (type.IsPrimitive || type.IsEnum)
            {
                double d;
                if (e.ValueKind == JsonValueKind.Number) d = e.GetDouble();
                else if (e.ValueKind == JsonValueKind.String && double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) { }
                else return current;
                if (type == typeof(float)) return (float)d;
                if (type == typeof(double)) return d;
                if (e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out long l))
                    return type.IsEnum ? Enum.ToObject(type, l) : Convert.ChangeType(l, type, CultureInfo.InvariantCulture);
                return type.IsEnum ? Enum.ToObject(type, (long)d) : Convert.ChangeType(Math.Truncate(d), type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray || type.IsGenericType)
            {
                if (e.ValueKind != JsonValueKind.Array) return e.ValueKind == JsonValueKind.Null ? null : current;
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (JsonElement item in e.EnumerateArray())
                    items.Add(ReadValue(item, element, DefaultOf(element), depth + 1));
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (e.ValueKind != JsonValueKind.Object) return current;
            return ReadObject(e, current ?? Activator.CreateInstance(type, true), depth + 1);
        }

        static object DefaultOf(Type t)
        {
            return t == typeof(string) ? "" : t.IsValueType ? Activator.CreateInstance(t) : null;
        }
    }
}
