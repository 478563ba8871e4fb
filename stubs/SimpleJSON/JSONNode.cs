// A stand-in for SimpleJSON, the patched copy that NetworkManager calls: a JSONNode over a
// Newtonsoft.Json token, with the members the code uses (Parse_11_Game40, the key indexer, Value,
// the string cast). A missing key gives an empty node whose Value is "", as SimpleJSON does.
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JToken mToken;

        JSONNode(JToken token)
        {
            mToken = token;
        }

        // Parses a whole message; strings stay as written (no date conversion).
        public static JSONNode Parse_11_Game40(string aJSON)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(aJSON)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Decimal;
                return new JSONNode(JToken.ReadFrom(reader));
            }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JObject obj = mToken as JObject;
                return new JSONNode(obj != null ? obj[aKey] : null);
            }
        }

        // The text of a string, number or boolean; "" for a missing key, null, an object or an array.
        public string Value
        {
            get
            {
                JValue value = mToken as JValue;
                if (value == null || value.Value == null)
                    return "";
                if (value.Type == JTokenType.Boolean)
                    return (bool)value.Value ? "true" : "false";
                return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
            }
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }
    }
}
