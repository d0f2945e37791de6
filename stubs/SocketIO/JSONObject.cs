// Replaces the JSONObject class shipped with the Unity SocketIO asset: a small JSON value (object, string, number, bool, array, null) held as a Newtonsoft.Json token.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SocketIO
{
    public class JSONObject
    {
        private readonly JToken token;

        /// <summary>An empty JSON object, filled with AddField.</summary>
        public JSONObject()
        {
            token = new JObject();
        }

        /// <summary>Parses JSON text; dates and the like stay the strings they are in the text.</summary>
        public JSONObject(string json)
        {
            token = Parse(json);
        }

        internal JSONObject(JToken token)
        {
            this.token = token ?? JValue.CreateNull();
        }

        public void AddField(string name, string value)
        {
            Add(name, value == null ? JValue.CreateNull() : new JValue(value));
        }

        public void AddField(string name, int value)
        {
            Add(name, new JValue(value));
        }

        public void AddField(string name, bool value)
        {
            Add(name, new JValue(value));
        }

        /// <summary>The field's value, or null when this is no object or has no such field (as the asset answers).</summary>
        public JSONObject GetField(string name)
        {
            if (token is JObject obj && obj.TryGetValue(name, out JToken value))
            {
                return new JSONObject(value);
            }
            return null;
        }

        /// <summary>Compact JSON text: a string value comes out quoted, true/false and numbers bare.</summary>
        public override string ToString()
        {
            return token.ToString(Formatting.None);
        }

        private void Add(string name, JToken value)
        {
            if (token is JObject obj)
            {
                obj[name] = value;
            }
        }

        private static JToken Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return JValue.CreateNull();
            }
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                return JToken.ReadFrom(reader);
            }
        }
    }
}
