// Stand-in for the SimpleJSON library (namespace SimpleJSON): a JSON node tree read with System.Text.Json
// and written back as JSON text by ToString.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        // Empty, blank or invalid text gives null.
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(text))
                    return JSONNode.FromElement(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    // A plain JSONNode is an absent key (or a JSON null): its Value is null and it equals null.
    public class JSONNode
    {
        internal static JSONNode FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty property in element.EnumerateObject())
                        obj.children[property.Name] = FromElement(property.Value);
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                        array.items.Add(FromElement(item));
                    return array;
                case JsonValueKind.String:
                    return new JSONData(element.GetString());
                case JsonValueKind.Null:
                    return new JSONNode();
                default: // numbers keep their text; true/false
                    return new JSONData(element.GetRawText());
            }
        }

        public virtual JSONNode this[string key] { get { return new JSONNode(); } set { } }
        public virtual JSONNode this[int index] { get { return new JSONNode(); } }
        public virtual int Count { get { return 0; } }
        public virtual string Value { get { return null; } }

        public bool AsBool { get { bool v; return bool.TryParse(Value, out v) && v; } }
        public JSONArray AsArray { get { return this as JSONArray; } }

        bool IsMissing { get { return GetType() == typeof(JSONNode); } }

        public static implicit operator string(JSONNode node) { return ReferenceEquals(node, null) ? null : node.Value; }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(b, null))
                return ReferenceEquals(a, null) || a.IsMissing;
            if (ReferenceEquals(a, null))
                return b is JSONNode && ((JSONNode)b).IsMissing;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    // A string, number or boolean; Value is its text (a number's as written). Written as a string.
    public class JSONData : JSONNode
    {
        readonly string value;

        public JSONData(string value) { this.value = value; }

        public override string Value { get { return value; } }
        public override string ToString() { return JsonSerializer.Serialize(value); }
    }

    /// <summary>
    /// Indexing an object by position gives a missing node here; SimpleJSON's JSONClass returns the
    /// member at that position.
    /// </summary>
    public class JSONClass : JSONNode
    {
        internal readonly Dictionary<string, JSONNode> children = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key] { get { JSONNode node; return children.TryGetValue(key, out node) ? node : new JSONNode(); } set { children[key] = value; } }
        public override int Count { get { return children.Count; } }

        public override string ToString()
        {
            List<string> members = new List<string>();
            foreach (KeyValuePair<string, JSONNode> child in children)
                members.Add(JsonSerializer.Serialize(child.Key) + ":" + child.Value.ToString());
            return "{" + string.Join(",", members) + "}";
        }
    }

    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); } }
        public override int Count { get { return items.Count; } }

        public IEnumerator<JSONNode> GetEnumerator() { return items.GetEnumerator(); }
        public void Add(JSONNode item) { items.Add(item); }
        public override string ToString() { return "[" + string.Join(",", items) + "]"; }
    }
}
