// Stand-in for Prime31 P31RestKit's JSON helpers (Json, MiniJsonExtensions), built on Newtonsoft.Json.
// Decoding gives MiniJSON shapes: Dictionary<string,object>, List<object>, long, double, string, bool, null.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Prime31
{
    public static class Json
    {
        public static string jsonEncode(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        internal static object jsonDecode(string json)
        {
            if (json == null)
                return null;
            try
            {
                JsonTextReader reader = new JsonTextReader(new StringReader(json));
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                return plain(JToken.ReadFrom(reader));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object plain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties())
                        dict[p.Name] = plain(p.Value);
                    return dict;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken t in (JArray)token)
                        list.Add(plain(t));
                    return list;
                case JTokenType.Integer:
                    object v = ((JValue)token).Value;
                    return v is long ? v : (object)(double)token;
                case JTokenType.Float:
                    return (double)token;
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }
    }

    public static class MiniJsonExtensions
    {
        public static Dictionary<string, object> dictionaryFromJson(this string json)
        {
            return Json.jsonDecode(json) as Dictionary<string, object>;
        }
    }
}
