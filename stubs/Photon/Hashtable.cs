// Stand-in for Photon's ExitGames.Client.Photon Hashtable and OperationResponse (Photon client library, not rebuilt).
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	// Photon's property table: a Dictionary<object,object> whose indexer gives null for a missing key.
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object value; TryGetValue(key, out value); return value; }
			set { base[key] = value; }
		}

		public override string ToString()
		{
			List<string> items = new List<string>();
			foreach (KeyValuePair<object, object> item in this) items.Add(item.Key + "=" + item.Value);
			return "{" + string.Join(", ", items) + "}";
		}
	}

	// A server's answer to an operation: its parameters by byte key.
	public class OperationResponse
	{
		readonly Dictionary<byte, object> parameters = new Dictionary<byte, object>();

		public object this[byte parameterCode]
		{
			get { object value; parameters.TryGetValue(parameterCode, out value); return value; }
			set { parameters[parameterCode] = value; }
		}
	}
}
