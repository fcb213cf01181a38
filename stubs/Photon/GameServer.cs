// Stand-in for the game's server (its Photon plugin and web service, not rebuilt): answers WebRPCs with reply files and room events with a table script, both read from its data folder.
//
// Data folder: GameServer.DataFolder (setting GAME_SERVER_DIR; default: the "server" folder beside the stubs
// assembly, a copy of stubs/server).
//
// WebRPC reply files: <name>.json, the web service's Data for the RPC <name> (a JSON object). Each {Key} in the
// file is replaced with the request's value of Key (JSON-escaped); {Key|text} gives text where the request has no
// value for Key, {Key*n} gives the value times n. With no file the reply is an error: ReturnCode 1 and the message
// "no reply for <name>". A request with an Action answers from <name>.<Action>.json where that file is there (one RPC
// serving several lists). planpurchase is answered only for a receipt that the billing stand-in issued for a paid
// purchase in this run; any other receipt, or none, gets an error reply. Every request is logged.
//
// Open rooms: rooms.json, { "<room name>": { room properties } }, the rooms other players hold open. JoinRoom
// enters one of these (played with the table script, filled from those properties); any other name does not exist.
//
// Table script: GameServer.TableScript (setting GAME_TABLE_SCRIPT; default "table.json") in the data folder, read
// when a room is created, with {Key}, {Key|text}, {Key*n} filled from the room's properties as above (the client's
// CreateAndJoinGame gives BootAmount, MaxPot, MaxBlind, MaxChaal, TableId, TableType, GameSpeed):
//   {
//     "room": { "BotProperties": {...} },          room properties set on joining; an object or array value is
//                                                   stored as its JSON text, a string as it is
//     "join": [ event, ... ],                       events sent after joining, in order
//     "on": { "<client code>": [ [event, ...],      for each event code the client raises: the events sent back
//                                [event, ...] ] }   the 1st time, the 2nd time ...; nothing once the list runs out;
//                                                   {Key} in an answer is filled from the client event's JSON content
//   }
//   event: { "code": "TABLE_RULES", "data": ..., "delay": 0.5 }
//     code  - a PhotonEventCodes member name or a number (client codes in "on" likewise);
//     data  - the event's content: a string is sent as it is, an object or array as its JSON text, none as null;
//     delay - seconds on the virtual clock after the event before it (or after the trigger; default 0).
//   or an RPC of another player (the server passes RPCs on): { "rpc": "SideShowAcceptRpc", "data": [args...], "delay": 1 }
//     runs that [PunRPC] method of the client's scripts with the arguments.
//   Events sent in answer wait for those already on their way. Client events and PhotonView RPCs are logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ExitGames.Client.Photon;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ServerStandIn
{
	public static class GameServer
	{
		public static string DataFolder = Environment.GetEnvironmentVariable("GAME_SERVER_DIR")
			?? Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "server");
		public static string TableScript = Environment.GetEnvironmentVariable("GAME_TABLE_SCRIPT") ?? "table.json";

		// Everything the client sent, one line each, as logged ("WebRpc <name> <json>", "event <code> <name> <content>", "RPC ...").
		public static readonly List<string> Received = new List<string>();

		static JObject script;
		static readonly Dictionary<string, int> answered = new Dictionary<string, int>();
		static float lastDue;

		// Forgets the connection, the room, pending answers and the log (tests run many scenarios in one process).
		public static void Reset()
		{
			PhotonNetwork.Reset();
			Received.Clear();
			script = null;
			answered.Clear();
			lastDue = 0;
		}

		internal static OperationResponse WebRpc(string name, IDictionary parameters)
		{
			Record("WebRpc " + name + " " + (parameters == null ? "null" : JsonConvert.SerializeObject(parameters)));
			OperationResponse response = new OperationResponse();
			response[WebRpcResponse.UriPath] = name;
			string path = Path.Combine(DataFolder, name + ".json");
			if (parameters != null && parameters.Contains("Action") && File.Exists(Path.Combine(DataFolder, name + "." + parameters["Action"] + ".json")))
				path = Path.Combine(DataFolder, name + "." + parameters["Action"] + ".json");
			string text = File.Exists(path) ? File.ReadAllText(path) : null;
			bool unpaid = name == "planpurchase" && !UnityEngine.Purchasing.UnityPurchasing.PaidReceipts.Contains(Convert.ToString(parameters?["Receipt"]));
			if (text == null || unpaid)
			{
				response[WebRpcResponse.WebRpcReturnCode] = 1;
				response[WebRpcResponse.WebRpcReturnMessage] = text == null ? "no reply for " + name : "no paid receipt for " + name;
				Log(text == null ? "no reply file " + path : "refused: " + response[WebRpcResponse.WebRpcReturnMessage]);
				return response;
			}
			text = Fill(text, parameters);
			response[WebRpcResponse.WebRpcReturnCode] = 0;
			response[WebRpcResponse.WebRpcReturnMessage] = "";
			response[WebRpcResponse.WebRpcParameters] = Plain(JToken.Parse(text));
			return response;
		}

		internal static void RoomEntered(Room room)
		{
			answered.Clear();
			lastDue = Time.time;
			string path = Path.Combine(DataFolder, TableScript);
			script = File.Exists(path) ? JObject.Parse(Fill(File.ReadAllText(path), room.customProperties)) : null;
			Log(script == null ? "no table script " + path : "table script " + path + " for room '" + room.name + "'");
			if (script == null) return;
			JObject properties = script["room"] as JObject;
			if (properties != null)
				foreach (JProperty property in properties.Properties())
					room.customProperties[property.Name] = Content(property.Value);
			Send(script["join"] as JArray);
		}

		// A room another player holds open: rooms.json in the data folder maps room names to their properties.
		// Null for any other name.
		internal static ExitGames.Client.Photon.Hashtable OpenRoom(string name)
		{
			string path = Path.Combine(DataFolder, "rooms.json");
			JObject room = File.Exists(path) ? JObject.Parse(File.ReadAllText(path))[name] as JObject : null;
			if (room == null) return null;
			ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
			foreach (JProperty property in room.Properties())
				properties[property.Name] = Content(property.Value);
			return properties;
		}

		internal static void RoomLeft(Room room)
		{
			Log("room '" + room.name + "' left");
			script = null;
		}

		internal static void ClientEvent(byte code, object content)
		{
			Record("event " + code + " " + CodeName(code) + " " + content);
			object value;
			byte number;
			Answer(name => byte.TryParse(name, out number) ? number == code : Enum.TryParse(Codes(), name, out value) && Convert.ToByte(value) == code, content);
		}

		// An answer's {Key} is filled from the client event's content where that is a JSON object (the user's id, an amount).
		static JArray Filled(JArray events, object content)
		{
			string text = content as string;
			if (events == null || text == null || !text.TrimStart().StartsWith("{")) return events;
			return JArray.Parse(Fill(events.ToString(Formatting.None), JObject.Parse(text).ToObject<Dictionary<string, object>>()));
		}

		internal static void Rpc(string method, PhotonTargets target, object[] parameters)
		{
			Record("RPC " + method + "(" + string.Join(", ", parameters.Select(p => Convert.ToString(p))) + ") " + target);
		}

		// Sends the next batch of answers under the first key of "on" that matches.
		static void Answer(Func<string, bool> matches, object content)
		{
			JObject on = script == null ? null : script["on"] as JObject;
			JProperty answers = on == null ? null : on.Properties().FirstOrDefault(p => matches(p.Name));
			if (answers == null) return;
			int count;
			answered.TryGetValue(answers.Name, out count);
			answered[answers.Name] = count + 1;
			JArray batches = (JArray)answers.Value;
			if (count < batches.Count) Send(Filled(batches[count] as JArray, content));
			else Log("no more answers to " + answers.Name);
		}

		static void Send(JArray events)
		{
			if (events == null) return;
			float due = Math.Max(Time.time, lastDue);
			foreach (JObject e in events)
			{
				due += e["delay"] == null ? 0f : (float)e["delay"];
				string rpc = (string)e["rpc"];
				PhotonHandler.Enqueue(new PhotonHandler.Item { IsEvent = true, Rpc = rpc, Code = rpc == null ? Code((string)e["code"]) : (byte)0,
					Content = rpc == null ? Content(e["data"]) : Plain(e["data"] ?? new JArray()), Delay = due - Time.time });
			}
			lastDue = due;
		}

		// Replaces each {Key} with values[Key] (JSON-escaped); {Key*n} multiplies a number by n; {Key|text} gives text
		// where Key has no value or an empty one. A {Key} that has no value and no default stays as it is.
		static string Fill(string text, IDictionary values)
		{
			return Regex.Replace(text, @"\{(\w+)(?:\*(\d+))?(?:\|([^}]*))?\}", m =>
			{
				string key = m.Groups[1].Value;
				string value = values != null && values.Contains(key) ? Convert.ToString(values[key]) : null;
				if (string.IsNullOrEmpty(value) && m.Groups[3].Success) return m.Groups[3].Value;
				if (value == null) return m.Value;
				if (m.Groups[2].Success && value != "") value = (decimal.Parse(value) * int.Parse(m.Groups[2].Value)).ToString();
				string quoted = JsonConvert.ToString(value);
				return quoted.Substring(1, quoted.Length - 2);
			});
		}

		static object Content(JToken data)
		{
			if (data == null || data.Type == JTokenType.Null) return null;
			if (data.Type == JTokenType.String) return (string)data;
			if (data is JContainer) return data.ToString(Formatting.None);
			return ((JValue)data).Value;
		}

		// A WebRPC's Data as Photon hands it over: Dictionary<string, object>, object[] and plain values.
		static object Plain(JToken token)
		{
			JObject obj = token as JObject;
			if (obj != null) return obj.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
			JArray array = token as JArray;
			if (array != null) return array.Select(Plain).ToArray();
			return ((JValue)token).Value;
		}

		static Type codes;

		static Type Codes()
		{
			if (codes == null)
				codes = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
					.FirstOrDefault(t => t.IsEnum && t.Name == "PhotonEventCodes");
			return codes;
		}

		static byte Code(string name)
		{
			byte number;
			if (byte.TryParse(name, out number)) return number;
			return Convert.ToByte(Enum.Parse(Codes(), name));
		}

		internal static string CodeName(byte code)
		{
			Type type = Codes();
			if (type == null) return "";
			object value = Enum.ToObject(type, code);
			return Enum.IsDefined(type, value) ? value.ToString() : "";
		}

		static void Record(string line)
		{
			Received.Add(line);
			Log(line);
		}

		static void Log(string text)
		{
			EngineHost.Log("[GameServer] " + text);
		}
	}
}
