// Stand-in for Unity's JsonUtility: Unity's serialization rules over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Unity throws for MonoBehaviour and ScriptableObject types, which need FromJsonOverwrite
        /// there; this stub builds any type through Activator, a non-public constructor included.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default;
            using JsonDocument doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
            return (T)Populate(New(typeof(T)), doc.RootElement, 0);
        }

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(writer, obj);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        // Public and [SerializeField] fields of supported types, base class first; not readonly.
        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Supported(f.FieldType, false));
        }

        private static bool Supported(Type t, bool inList) =>
            t == typeof(string) || t.IsPrimitive || t.IsEnum || IsObject(t) || (!inList && ElementType(t) is Type e && Supported(e, true));

        /// <summary>
        /// Unity also serializes its own structs such as Vector3 and Color; here those stub structs
        /// carry no [Serializable], so fields of those types are skipped on both read and write.
        /// </summary>
        private static bool IsObject(Type t) =>
            !t.IsArray && !t.IsPrimitive && !t.IsEnum && !t.IsAbstract && t.Assembly != typeof(object).Assembly
            && Attribute.IsDefined(t, typeof(SerializableAttribute));

        private static Type ElementType(Type t) =>
            t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        private static object New(Type t) => Activator.CreateInstance(t, true);

        // Nesting deeper than Unity's serialization depth limit is left unfilled.
        private const int MaxDepth = 10;
        private static readonly JsonElement sNoFields = JsonDocument.Parse("{}").RootElement;

        // What a field missing from the text (or given a value of another kind) holds: nested objects and lists are
        // never null, and a nested object is filled as an empty one.
        private static object Empty(Type t, object old, int depth)
        {
            if (old != null) return old;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (ElementType(t) != null) return New(t);
            if (IsObject(t)) return depth < MaxDepth ? Populate(New(t), sNoFields, depth + 1) : New(t);
            return null;
        }

        private static object Populate(object obj, JsonElement e, int depth)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object old = f.GetValue(obj);
                f.SetValue(obj, e.TryGetProperty(f.Name, out JsonElement v) ? Read(v, f.FieldType, old, depth) : Empty(f.FieldType, old, depth));
            }
            return obj;
        }

        private static object Read(JsonElement e, Type t, object old, int depth)
        {
            JsonValueKind k = e.ValueKind;
            if (t == typeof(string))
                return k == JsonValueKind.String ? e.GetString() : k == JsonValueKind.Number ? e.GetRawText() : old;
            if (t.IsPrimitive || t.IsEnum)
            {
                double d;
                if (k == JsonValueKind.True || k == JsonValueKind.False) d = k == JsonValueKind.True ? 1 : 0;
                else if (k == JsonValueKind.Number) d = e.GetDouble();
                else if (k != JsonValueKind.String || !double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return old;
                if (t == typeof(bool)) return d != 0;
                if (t.IsEnum) return Enum.ToObject(t, (long)d);
                if (k == JsonValueKind.Number && e.TryGetInt64(out long l)) return Convert.ChangeType(l, t, CultureInfo.InvariantCulture);
                return Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
            }
            Type elem = ElementType(t);
            if (elem != null && k == JsonValueKind.Array)
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                object none = elem.IsValueType ? Activator.CreateInstance(elem) : null;
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item, elem, none, depth));
                if (!t.IsArray) return list;
                Array array = Array.CreateInstance(elem, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (elem == null && k == JsonValueKind.Object && IsObject(t)) return Populate(New(t), e, depth + 1);
            return Empty(t, old, depth);
        }

        private static void WriteObject(Utf8JsonWriter w, object obj)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                Write(w, f.GetValue(obj), f.FieldType);
            }
            w.WriteEndObject();
        }

        private static void Write(Utf8JsonWriter w, object v, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
            else if (t.IsPrimitive || t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            else if (ElementType(t) is Type elem)
            {
                w.WriteStartArray();
                if (v != null) foreach (object item in (IEnumerable)v) Write(w, item, elem);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? New(t));
        }
    }
}
