// Stand-in for SimpleJSON: a JSON parser and a read-only node tree (JSONClass, JSONArray, JSONData).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
    /// <summary>
    /// Nodes are read-only here: the library's indexers have setters, its Add and Remove are
    /// public, and it also offers AsInt, AsDouble and AsObject.
    /// </summary>
    public abstract class JSONNode
    {
        // A missing key gives a node that compares equal to null and reads as empty.
        public virtual JSONNode this[string key] => JSONNull.Instance;
        public virtual string Value => "";
        public virtual int Count => 0;
        public virtual IEnumerable<JSONNode> Children => Enumerable.Empty<JSONNode>();
        public virtual JSONArray AsArray => null;
        public float AsFloat => float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f;
        /// <summary>
        /// The library's AsBool returns true for any non-empty text that is not a boolean, such as
        /// "1"; here that text gives false.
        /// </summary>
        public bool AsBool => bool.TryParse(Value, out var b) && b;

        internal abstract void Write(StringBuilder sb);

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        public static implicit operator string(JSONNode node) => node == null ? null : node.Value;
        public static implicit operator JSONNode(string s) => s == null ? null : new JSONData(s, true);

        private static bool IsNull(object o) => o is null || o is JSONNull;
        public static bool operator ==(JSONNode a, object b) => ReferenceEquals(a, b) || (IsNull(a) ? IsNull(b) : a.Equals(b));
        public static bool operator !=(JSONNode a, object b) => !(a == b);
        public override bool Equals(object obj) => ReferenceEquals(this, obj);
        public override int GetHashCode() => base.GetHashCode();

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }

    // A string, number or boolean; quoted tells whether it was a JSON string.
    public class JSONData : JSONNode
    {
        private readonly string value;
        private readonly bool quoted;

        public JSONData(string value, bool quoted) { this.value = value; this.quoted = quoted; }
        public override string Value => value;

        internal override void Write(StringBuilder sb)
        {
            if (quoted) WriteString(sb, value);
            else sb.Append(value);
        }
    }

    // A missing key or a JSON null.
    internal sealed class JSONNull : JSONNode
    {
        public static readonly JSONNull Instance = new JSONNull();
        /// <summary>
        /// Gives a new empty array that is attached to nothing; the library's placeholder for a
        /// missing key adds the array it creates to its parent.
        /// </summary>
        public override JSONArray AsArray => new JSONArray();
        internal override void Write(StringBuilder sb) => sb.Append("null");
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> items = new List<JSONNode>();

        public override int Count => items.Count;
        public override IEnumerable<JSONNode> Children => items;
        public override JSONArray AsArray => this;
        internal void Add(JSONNode node) => items.Add(node);

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                items[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    // A JSON object; keys keep the file's order, enumeration yields key/value pairs.
    public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
    {
        private readonly OrderedDictionary<string, JSONNode> dict = new OrderedDictionary<string, JSONNode>();

        public override JSONNode this[string key] => dict.TryGetValue(key, out var n) ? n : JSONNull.Instance;
        public override int Count => dict.Count;
        public override IEnumerable<JSONNode> Children => dict.Values;
        internal void Add(string key, JSONNode node) => dict[key] = node;

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() => dict.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in dict)
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public static class JSON
    {
        // Returns null for empty text; malformed text throws a FormatException naming the position.
        public static JSONNode Parse(string text)
        {
            var p = new Parser(text ?? "");
            p.SkipSpace();
            if (p.AtEnd) return null;
            var node = p.ReadValue();
            p.SkipSpace();
            if (!p.AtEnd) throw p.Error("unexpected text after the value");
            return node;
        }

        private sealed class Parser
        {
            private readonly string s;
            private int pos;

            public Parser(string s) { this.s = s; }
            public bool AtEnd => pos >= s.Length;
            /// <summary>
            /// The library's parser throws a plain Exception, not a FormatException, and detects
            /// far fewer errors.
            /// </summary>
            public FormatException Error(string what) => new FormatException($"JSON: {what} at position {pos}.");

            public void SkipSpace()
            {
                while (pos < s.Length && (char.IsWhiteSpace(s[pos]) || s[pos] == '\uFEFF')) pos++;
            }

            private void Expect(char c)
            {
                SkipSpace();
                if (AtEnd || s[pos] != c) throw Error($"'{c}' expected");
                pos++;
            }

            public JSONNode ReadValue()
            {
                SkipSpace();
                if (AtEnd) throw Error("value expected");
                switch (s[pos])
                {
                    case '{': return ReadObject();
                    case '[': return ReadArray();
                    case '"': return new JSONData(ReadString(), true);
                }
                int start = pos;
                while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '-' || s[pos] == '+' || s[pos] == '.')) pos++;
                string token = s.Substring(start, pos - start);
                if (token == "null") return JSONNull.Instance;
                if (token == "true" || token == "false" ||
                    double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    return new JSONData(token, false);
                pos = start;
                // The library keeps unquoted text like this as a string value instead of throwing.
                throw Error("value expected");
            }

            private JSONClass ReadObject()
            {
                var obj = new JSONClass();
                pos++;
                SkipSpace();
                if (!AtEnd && s[pos] == '}') { pos++; return obj; }
                while (true)
                {
                    SkipSpace();
                    if (AtEnd || s[pos] != '"') throw Error("key expected");
                    string key = ReadString();
                    Expect(':');
                    obj.Add(key, ReadValue());
                    SkipSpace();
                    if (!AtEnd && s[pos] == ',') { pos++; continue; }
                    Expect('}');
                    return obj;
                }
            }

            private JSONArray ReadArray()
            {
                var arr = new JSONArray();
                pos++;
                SkipSpace();
                if (!AtEnd && s[pos] == ']') { pos++; return arr; }
                while (true)
                {
                    arr.Add(ReadValue());
                    SkipSpace();
                    if (!AtEnd && s[pos] == ',') { pos++; continue; }
                    Expect(']');
                    return arr;
                }
            }

            private string ReadString()
            {
                var sb = new StringBuilder();
                pos++;
                while (true)
                {
                    if (AtEnd) throw Error("unterminated string");
                    char c = s[pos++];
                    if (c == '"') return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (AtEnd) throw Error("unterminated string");
                    char e = s[pos++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
                                throw Error("bad \\u escape");
                            sb.Append((char)code);
                            pos += 4;
                            break;
                        default: sb.Append(e); break;
                    }
                }
            }
        }
    }
}
