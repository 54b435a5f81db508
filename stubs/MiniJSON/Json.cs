// Stand-in for the MiniJSON library: JSON text to and from dictionaries, lists and primitives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long,
        /// other numbers double. Null or blank text gives null; malformed text throws FormatException.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }
            Parser parser = new Parser(json);
            object value = parser.ParseValue();
            parser.SkipWhitespace();
            if (!parser.AtEnd)
            {
                throw parser.Error("trailing characters");
            }
            return value;
        }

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
                case char character:
                    WriteString(builder, character.ToString());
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
                case decimal money:
                    builder.Append(money.ToString(CultureInfo.InvariantCulture));
                    break;
                case Enum:
                    WriteString(builder, value.ToString());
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

        private sealed class Parser
        {
            private readonly string json;
            private int position;

            public Parser(string json)
            {
                this.json = json;
            }

            public bool AtEnd { get { return position >= json.Length; } }

            public FormatException Error(string message)
            {
                return new FormatException("JSON: " + message + " at " + position);
            }

            public void SkipWhitespace()
            {
                while (!AtEnd && char.IsWhiteSpace(json[position]))
                {
                    position++;
                }
            }

            public object ParseValue()
            {
                SkipWhitespace();
                if (AtEnd)
                {
                    throw Error("unexpected end");
                }
                char c = json[position];
                switch (c)
                {
                    case '{': return ParseObject();
                    case '[': return ParseArray();
                    case '"': return ParseString();
                    case 't': Expect("true"); return true;
                    case 'f': Expect("false"); return false;
                    case 'n': Expect("null"); return null;
                }
                if (c == '-' || char.IsDigit(c))
                {
                    return ParseNumber();
                }
                throw Error("unexpected '" + c + "'");
            }

            private void Expect(string word)
            {
                if (string.CompareOrdinal(json, position, word, 0, word.Length) != 0)
                {
                    throw Error("expected " + word);
                }
                position += word.Length;
            }

            private Dictionary<string, object> ParseObject()
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                position++;
                SkipWhitespace();
                if (!AtEnd && json[position] == '}')
                {
                    position++;
                    return result;
                }
                while (true)
                {
                    SkipWhitespace();
                    if (AtEnd || json[position] != '"')
                    {
                        throw Error("expected a key");
                    }
                    string key = ParseString();
                    SkipWhitespace();
                    Expect(":");
                    result[key] = ParseValue();
                    SkipWhitespace();
                    if (AtEnd)
                    {
                        throw Error("unclosed object");
                    }
                    if (json[position++] == '}')
                    {
                        return result;
                    }
                    if (json[position - 1] != ',')
                    {
                        throw Error("expected ',' or '}'");
                    }
                }
            }

            private List<object> ParseArray()
            {
                List<object> result = new List<object>();
                position++;
                SkipWhitespace();
                if (!AtEnd && json[position] == ']')
                {
                    position++;
                    return result;
                }
                while (true)
                {
                    result.Add(ParseValue());
                    SkipWhitespace();
                    if (AtEnd)
                    {
                        throw Error("unclosed array");
                    }
                    if (json[position++] == ']')
                    {
                        return result;
                    }
                    if (json[position - 1] != ',')
                    {
                        throw Error("expected ',' or ']'");
                    }
                }
            }

            private string ParseString()
            {
                StringBuilder builder = new StringBuilder();
                position++;
                while (true)
                {
                    if (AtEnd)
                    {
                        throw Error("unclosed string");
                    }
                    char c = json[position++];
                    if (c == '"')
                    {
                        return builder.ToString();
                    }
                    if (c != '\\')
                    {
                        builder.Append(c);
                        continue;
                    }
                    if (AtEnd)
                    {
                        throw Error("unclosed string");
                    }
                    char escaped = json[position++];
                    switch (escaped)
                    {
                        case 'b': builder.Append('\b'); break;
                        case 'f': builder.Append('\f'); break;
                        case 'n': builder.Append('\n'); break;
                        case 'r': builder.Append('\r'); break;
                        case 't': builder.Append('\t'); break;
                        case 'u':
                            if (position + 4 > json.Length)
                            {
                                throw Error("bad escape");
                            }
                            builder.Append((char)int.Parse(json.Substring(position, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                            position += 4;
                            break;
                        default: builder.Append(escaped); break;
                    }
                }
            }

            private object ParseNumber()
            {
                int start = position;
                while (!AtEnd && "+-0123456789.eE".IndexOf(json[position]) >= 0)
                {
                    position++;
                }
                string text = json.Substring(start, position - start);
                if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long integer))
                {
                    return integer;
                }
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    return number;
                }
                throw Error("bad number '" + text + "'");
            }
        }
    }
}
