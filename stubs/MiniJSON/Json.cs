// Stand-in for the MiniJSON library: dictionaries, lists and primitives to JSON text.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>Dictionaries, lists and arrays (byte[] included, as numbers), strings, numbers, bools, null.</summary>
        public static string Serialize(object obj)
        {
            StringBuilder builder = new StringBuilder();
            WriteValue(builder, obj);
            return builder.ToString();
        }

        private static void WriteValue(StringBuilder builder, object value)
        {
            switch (value)
            {
                case null:
                    builder.Append("null");
                    break;
                case string text:
                    WriteString(builder, text);
                    break;
                case bool flag:
                    builder.Append(flag ? "true" : "false");
                    break;
                case IDictionary dictionary:
                    builder.Append('{');
                    bool firstEntry = true;
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        if (!firstEntry)
                        {
                            builder.Append(',');
                        }
                        firstEntry = false;
                        WriteString(builder, entry.Key.ToString());
                        builder.Append(':');
                        WriteValue(builder, entry.Value);
                    }
                    builder.Append('}');
                    break;
                // Any enumerable becomes an array here, whereas MiniJSON takes only lists and
                // writes other unknown objects through ToString as strings.
                case IEnumerable list:
                    builder.Append('[');
                    bool firstItem = true;
                    foreach (object item in list)
                    {
                        if (!firstItem)
                        {
                            builder.Append(',');
                        }
                        firstItem = false;
                        WriteValue(builder, item);
                    }
                    builder.Append(']');
                    break;
                case float single:
                    builder.Append(single.ToString("R", CultureInfo.InvariantCulture));
                    break;
                case double number:
                    builder.Append(number.ToString("R", CultureInfo.InvariantCulture));
                    break;
                case sbyte or byte or short or ushort or int or uint or long or ulong:
                    builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
                default:
                    WriteString(builder, value.ToString());
                    break;
            }
        }

        private static void WriteString(StringBuilder builder, string text)
        {
            builder.Append('"');
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }
}
