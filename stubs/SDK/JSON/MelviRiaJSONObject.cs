// Stand-in for MelviRia's JSONObject (the classic JSONObject library API) over System.Text.Json.
using SdkJson;

namespace MelviRia
{
    public class JSONObject : JSONNode<JSONObject>
    {
        public JSONObject()
        {
        }

        public JSONObject(string json, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
        {
            Parse(json);
        }

        public static JSONObject Create()
        {
            return new JSONObject();
        }

        // Adds a string, making this node an array.
        public void Add(string value)
        {
            type = Type.ARRAY;
            list.Add(new JSONObject { type = Type.STRING, str = value });
        }
    }
}
