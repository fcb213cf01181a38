// Stand-in for JsonFx.Json 2.x (JsonReader.Read<T>, JsonWriter.Write), handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		public T Read<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}

	public class JsonWriter
	{
		public string Write(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
