// Stand-in for Prime31's JSON helper: hands on to Newtonsoft.Json; objects and arrays come back as Dictionary<string, object> and List<object>.
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Prime31
{
    public static class Json
    {
        public static string encode(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T decode<T>(string json)
        {
            JToken token = JToken.Parse(json);
            object plain = Plain(token);
            return plain is T ? (T)plain : token.ToObject<T>();
        }

        private static object Plain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JTokenType.Array:
                    return token.Select(Plain).ToList();
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
