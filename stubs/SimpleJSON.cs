// Stand-in for the SimpleJSON library (not served by NuGet), on System.Text.Json: the reads the
// project makes. A missing key or index gives an empty node (0, false, null).
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement? element;

        internal JSONNode(JsonElement? element)
        {
            this.element = element;
        }

        public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement);

        JsonValueKind kind => element?.ValueKind ?? JsonValueKind.Undefined;

        public JSONNode this[string aKey] => new JSONNode(kind == JsonValueKind.Object && element.Value.TryGetProperty(aKey, out var v) ? v : null);

        public JSONNode this[int aIndex] => new JSONNode(aIndex >= 0 && aIndex < Count ? element.Value[aIndex] : null);

        public int Count => kind == JsonValueKind.Array ? element.Value.GetArrayLength() : 0;

        public int AsInt => kind == JsonValueKind.Number ? element.Value.GetInt32() : int.TryParse(Value, out var i) ? i : 0;

        /// <summary>
        /// A number, or a string such as "yes", gives false here, unlike SimpleJSON, which gives
        /// true for any non-empty value that does not parse as false.
        /// </summary>
        public bool AsBool => kind == JsonValueKind.True || (kind == JsonValueKind.String && bool.TryParse(Value, out var b) && b);

        public JSONArray AsArray => new JSONArray(element);

        string Value => kind == JsonValueKind.String ? element.Value.GetString() : kind == JsonValueKind.Number ? element.Value.GetRawText() : null;

        public static implicit operator string(JSONNode d) => d?.Value;
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement? element) : base(element)
        {
        }
    }
}
