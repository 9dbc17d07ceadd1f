// Stand-in for the SimpleJSON-style library (namespace JSON) that the game's scripts use: a read-only node tree built with System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JSON
{
    /// <summary>
    /// A parsed JSON value. A missing key or index, any key or index of a plain value, and a JSON
    /// null all give the shared null node: it equals null, indexes to itself, has Count 0, reads as
    /// 0 or false, converts to a null string and prints as "".
    /// </summary>
    public abstract class JSONNode
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        /// <summary>Plain text of a string, number or bool; null for objects, arrays and the null node.</summary>
        internal virtual string Text => null;

        public virtual JSONNode this[string key] => JSONNull.Instance;

        public virtual JSONNode this[int index] => JSONNull.Instance;

        public virtual int Count => 0;

        /// <summary>The value as an int: "3" and 3 give 3, "2.7" gives 2, anything else 0.</summary>
        public int AsInt => int.TryParse(Text, NumberStyles.Integer, Inv, out int i) ? i
            : double.TryParse(Text, NumberStyles.Float, Inv, out double d) ? (int)d : 0;

        /// <summary>The value as a float: "0.5" and 0.5 give 0.5f, anything else 0.</summary>
        public float AsFloat => float.TryParse(Text, NumberStyles.Float, Inv, out float f) ? f : 0;

        /// <summary>true/false (also as text), otherwise whether the number is non-zero.</summary>
        public bool AsBool => bool.TryParse(Text, out bool b) ? b : AsFloat != 0;

        /// <summary>Parses JSON text; null or blank text gives null, invalid text throws JsonException.</summary>
        public static JSONNode Parse(string text)
        {
            text = text?.TrimStart('\uFEFF');
            if (string.IsNullOrWhiteSpace(text)) return null;
            using (JsonDocument doc = JsonDocument.Parse(text, Options)) return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject()) obj.items[p.Name] = From(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray()) arr.items.Add(From(item));
                    return arr;
                case JsonValueKind.String: return new JSONData(e.GetString(), true);
                case JsonValueKind.Null: return JSONNull.Instance;
                default: return new JSONData(e.GetRawText(), false); // number, true, false
            }
        }

        /// <summary>A value's plain text, an object's or array's JSON text; null for null nodes.</summary>
        public static implicit operator string(JSONNode node) => IsNull(node) ? null : node.ToString();

        /// <summary>
        /// Null and the null node are equal to each other. A value equals a string with the same text,
        /// a number with the same numeric value, a bool with the same truth, or a node with the same
        /// text. Objects and arrays equal only themselves.
        /// </summary>
        public static bool operator ==(JSONNode a, object b) => Same(a, b);

        public static bool operator !=(JSONNode a, object b) => !Same(a, b);

        public override bool Equals(object obj) => Same(this, obj);

        public override int GetHashCode() => Text != null ? Text.GetHashCode() : RuntimeHelpers.GetHashCode(this);

        /// <summary>JSON text, used by objects and arrays; values override this with their plain text.</summary>
        public override string ToString()
        {
            var buffer = new MemoryStream();
            using (var w = new Utf8JsonWriter(buffer, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) Write(w);
            return Encoding.UTF8.GetString(buffer.ToArray());
        }

        internal abstract void Write(Utf8JsonWriter w);

        static bool IsNull(object o) => o is null || o is JSONNull;

        static bool Same(JSONNode a, object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            if (ReferenceEquals(a, b)) return true;
            string text = a.Text;
            if (text == null) return false;
            switch (b)
            {
                case JSONNode n: return text == n.Text;
                case string s: return text == s;
                case bool f: return bool.TryParse(text, out bool v) && v == f;
                case float f: return float.TryParse(text, NumberStyles.Float, Inv, out float x) && x == f;
                case sbyte or byte or short or ushort or int or uint or long or ulong or double or decimal:
                    return double.TryParse(text, NumberStyles.Float, Inv, out double d) && d == Convert.ToDouble(b, Inv);
                default: return text == Convert.ToString(b, Inv);
            }
        }
    }

    /// <summary>A JSON object: keys in their original order.</summary>
    public class JSONClass : JSONNode
    {
        internal readonly OrderedDictionary<string, JSONNode> items = new OrderedDictionary<string, JSONNode>();

        public override JSONNode this[string key] => key != null && items.TryGetValue(key, out JSONNode n) ? n : JSONNull.Instance;

        /// <summary>The value at that position in key order.</summary>
        public override JSONNode this[int index] => index >= 0 && index < items.Count ? items.GetAt(index).Value : JSONNull.Instance;

        public override int Count => items.Count;

        internal override void Write(Utf8JsonWriter w)
        {
            w.WriteStartObject();
            foreach (KeyValuePair<string, JSONNode> p in items)
            {
                w.WritePropertyName(p.Key);
                p.Value.Write(w);
            }
            w.WriteEndObject();
        }
    }

    /// <summary>A JSON array.</summary>
    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> items = new List<JSONNode>();

        internal JSONArray() { }

        public override JSONNode this[int index] => index >= 0 && index < items.Count ? items[index] : JSONNull.Instance;

        public override int Count => items.Count;

        internal override void Write(Utf8JsonWriter w)
        {
            w.WriteStartArray();
            foreach (JSONNode item in items) item.Write(w);
            w.WriteEndArray();
        }
    }

    /// <summary>A string, number or bool, kept as its plain text ("abc", "3", "0.5", "true").</summary>
    public class JSONData : JSONNode
    {
        readonly string text;
        readonly bool quoted;

        internal JSONData(string text, bool quoted)
        {
            this.text = text;
            this.quoted = quoted;
        }

        internal override string Text => text;

        public override string ToString() => text;

        internal override void Write(Utf8JsonWriter w)
        {
            if (quoted) w.WriteStringValue(text);
            else w.WriteRawValue(text);
        }
    }

    /// <summary>The shared null node: JSON null and every missing key or index.</summary>
    sealed class JSONNull : JSONNode
    {
        internal static readonly JSONNull Instance = new JSONNull();

        JSONNull() { }

        public override string ToString() => string.Empty;

        internal override void Write(Utf8JsonWriter w) => w.WriteNullValue();
    }
}
