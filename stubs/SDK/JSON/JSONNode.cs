// Shared body of the two SDK JSONObject stand-ins (MelviRia, BecomeSDK): a parsed JSON tree, parsing handed to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SdkJson
{
    public abstract class JSONNode<T> where T : JSONNode<T>, new()
    {
        public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

        public Type type = Type.NULL;
        public List<T> list = new List<T>();
        public List<string> keys = new List<string>();
        // Strings hold their text; numbers and booleans their JSON text too, so int.Parse(x.str) works on either.
        public string str;
        public float n;

        // Text that is not JSON leaves a NULL node, as an unreadable answer would.
        protected void Parse(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json ?? ""))
                {
                    Load(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                type = Type.NULL;
            }
        }

        void Load(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    type = Type.OBJECT;
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        keys.Add(p.Name);
                        list.Add(Node(p.Value));
                    }
                    break;
                case JsonValueKind.Array:
                    type = Type.ARRAY;
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(Node(item));
                    }
                    break;
                case JsonValueKind.String:
                    type = Type.STRING;
                    str = e.GetString();
                    // A string that reads as a number also fills n here; the classic library
                    // leaves n unset for strings.
                    float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out n);
                    break;
                case JsonValueKind.Number:
                    type = Type.NUMBER;
                    str = e.GetRawText();
                    n = e.GetSingle();
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    // The classic library keeps a boolean in a field named b, which this stub
                    // lacks; only str holds true or false.
                    type = Type.BOOL;
                    str = e.GetRawText();
                    break;
            }
        }

        static T Node(JsonElement e)
        {
            T node = new T();
            node.Load(e);
            return node;
        }

        public T GetField(string name)
        {
            int i = keys.IndexOf(name);
            return i < 0 ? null : list[i];
        }

        public bool HasField(string name)
        {
            return keys.Contains(name);
        }

        public T this[string name]
        {
            get { return GetField(name); }
        }

        public override string ToString()
        {
            switch (type)
            {
                case Type.STRING:
                    return JsonSerializer.Serialize(str);
                case Type.NUMBER:
                case Type.BOOL:
                    return str;
                case Type.ARRAY:
                    return "[" + string.Join(",", list) + "]";
                case Type.OBJECT:
                    List<string> fields = new List<string>();
                    for (int i = 0; i < keys.Count; i++)
                    {
                        fields.Add(JsonSerializer.Serialize(keys[i]) + ":" + list[i]);
                    }
                    return "{" + string.Join(",", fields) + "}";
                default:
                    return "null";
            }
        }
    }
}
