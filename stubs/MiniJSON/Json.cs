// Stand-in for Facebook.MiniJSON.Json, handing on to Newtonsoft.Json; objects come back as Dictionary<string,object>, arrays as List<object>.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			return Plain(JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));
		}

		public static string Serialize(object obj)
		{
			// Any object is written with its public members here, unlike MiniJSON, which writes a
			// type it doesn't know as the string of its ToString.
			return JsonConvert.SerializeObject(obj);
		}

		static object Plain(JToken token)
		{
			if (token == null) return null;
			switch (token.Type)
			{
				case JTokenType.Object:
					return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
				case JTokenType.Array:
					return token.Select(Plain).ToList();
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}
	}
}
