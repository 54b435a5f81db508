// Stand-in for Unity's UnityEngine.JsonUtility (no engine here): public and [SerializeField] fields, arrays, lists, enums as numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Reading parses a JsonDocument and sets each matching serialized field by reflection, filling
    /// existing nested objects in place. Writing builds the text by hand from the same field list,
    /// so both directions see the same fields.
    /// </summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            // No type check is made here. Unity rejects MonoBehaviour and ScriptableObject types
            // in FromJson and requires FromJsonOverwrite, while this stub builds any type, through
            // its parameterless constructor or uninitialized.
            object target = CreateInstance(type);
            FromJsonOverwrite(json, target);
            return target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            using (JsonDocument doc = Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                ReadFields(doc.RootElement, objectToOverwrite);
            }
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0);
            return sb.ToString();
        }

        private static JsonDocument Parse(string json)
        {
            try
            {
                return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true });
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        private static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Backing fields of auto-properties (names containing '<') are skipped even
                    // when marked [field: SerializeField]. Unity serializes those fields under
                    // their generated name.
                    if (f.GetCustomAttribute<NonSerializedAttribute>() != null || f.IsInitOnly || f.Name.Contains("<"))
                    {
                        continue;
                    }
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (IsSupported(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool IsSupported(Type type)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || type == typeof(decimal))
            {
                return true;
            }
            if (type.IsArray)
            {
                // Arrays of arrays and lists of lists pass this check through the recursion.
                // Unity's serializer does not handle such multilevel containers.
                return type.GetArrayRank() == 1 && IsSupported(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSupported(type.GetGenericArguments()[0]);
            }
            // Fields that reference UnityEngine.Object types are dropped here, unlike Unity's
            // ToJson, which writes each one as an object holding its instanceID.
            if (typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
            {
                return false;
            }
            if (typeof(IDictionary).IsAssignableFrom(type) || type.IsGenericType)
            {
                return false;
            }
            return type.IsValueType || type.GetCustomAttribute<SerializableAttribute>() != null;
        }

        private static void ReadFields(JsonElement element, object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (element.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target)));
                }
            }
        }

        private static object ReadValue(JsonElement e, Type type, object existing)
        {
            if (e.ValueKind == JsonValueKind.Null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
            if (type == typeof(bool))
            {
                return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            }
            if (type.IsEnum)
            {
                if (e.ValueKind == JsonValueKind.String)
                {
                    return Enum.Parse(type, e.GetString(), true);
                }
                return Enum.ToObject(type, e.GetInt64());
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                if (type == typeof(char))
                {
                    return e.ValueKind == JsonValueKind.String ? (e.GetString() + "\0")[0] : (char)e.GetInt32();
                }
                string raw = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                double d = double.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture);
                if (type == typeof(float))
                {
                    return (float)d;
                }
                if (type == typeof(double))
                {
                    return d;
                }
                if (type == typeof(long) || type == typeof(ulong))
                {
                    return long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)
                        ? Convert.ChangeType(l, type, CultureInfo.InvariantCulture)
                        : Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
                }
                return Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                if (e.ValueKind == JsonValueKind.String && elementType == typeof(byte))
                {
                    return Convert.FromBase64String(e.GetString());
                }
                List<object> items = ReadArray(e, elementType);
                Array array = Array.CreateInstance(elementType, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in ReadArray(e, type.GetGenericArguments()[0]))
                {
                    list.Add(item);
                }
                return list;
            }
            if (e.ValueKind != JsonValueKind.Object)
            {
                return existing;
            }
            object target = existing ?? CreateInstance(type);
            ReadFields(e, target);
            return target;
        }

        private static List<object> ReadArray(JsonElement e, Type elementType)
        {
            List<object> items = new List<object>();
            if (e.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement item in e.EnumerateArray())
                {
                    items.Add(ReadValue(item, elementType, null));
                }
            }
            return items;
        }

        private static void WriteObject(StringBuilder sb, object obj, bool pretty, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (!first)
                {
                    sb.Append(',');
                }
                first = false;
                NewLine(sb, pretty, depth + 1);
                WriteString(sb, f.Name);
                sb.Append(pretty ? ": " : ":");
                WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
            }
            if (!first)
            {
                NewLine(sb, pretty, depth);
            }
            sb.Append('}');
        }

        private static void NewLine(StringBuilder sb, bool pretty, int depth)
        {
            if (pretty)
            {
                sb.Append('\n').Append(' ', depth * 4);
            }
        }

        private static void WriteValue(StringBuilder sb, object value, Type type, bool pretty, int depth)
        {
            if (type == typeof(string))
            {
                WriteString(sb, (string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (type.IsEnum)
            {
                sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (type == typeof(float))
            {
                sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (type == typeof(double))
            {
                sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (type == typeof(char))
            {
                WriteString(sb, value.ToString());
            }
            else if (type.IsPrimitive || type == typeof(decimal))
            {
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                sb.Append('[');
                bool first = true;
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        if (!first)
                        {
                            sb.Append(',');
                        }
                        first = false;
                        NewLine(sb, pretty, depth + 1);
                        WriteValue(sb, item, elementType, pretty, depth + 1);
                    }
                }
                if (!first)
                {
                    NewLine(sb, pretty, depth);
                }
                sb.Append(']');
            }
            else
            {
                WriteObject(sb, value ?? CreateInstance(type), pretty, depth);
            }
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append(JsonSerializer.Serialize(s));
        }
    }
}
