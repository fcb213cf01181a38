// Stand-in for Photon PUN Classic 1.x's PhotonNetwork (no network): one local client (actor 1, master client of its rooms) with the game-server stand-in behind it; answers arrive on later frames through PhotonHandler.
using System;
using IDictionary = System.Collections.IDictionary;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon;
using ServerStandIn;
using UnityEngine;

public static class PhotonNetwork
{
	public delegate void EventCallback(byte eventCode, object content, int senderId);

	// Server events go here; they are held while nothing subscribes (a scene still loading).
	public static EventCallback OnEventCall;

	public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
	static string gameVersion;

	// Game time a connect to the master server takes (at start, and back from a room).
	const float ConnectTime = 2f;

	static bool isConnected, busy;
	static PhotonPlayer localPlayer;
	static Room currentRoom;

	public static bool connected { get { EngineReset(); return isConnected; } }
	public static bool connectedAndReady { get { EngineReset(); return isConnected && !busy; } }
	public static bool inRoom { get { return room != null; } }
	public static bool isMasterClient { get { return inRoom; } }
	public static PhotonPlayer player { get { EngineReset(); return localPlayer; } }
	public static Room room { get { EngineReset(); return currentRoom; } }

	static PhotonNetwork() { Reset(); }

	// Forgets the connection, the room and every pending answer (tests run many scenarios in one process).
	public static void Reset()
	{
		isConnected = busy = false;
		currentRoom = null;
		localPlayer = new PhotonPlayer(1);
		OnEventCall = null;
		PhotonHandler.Clear();
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		EngineReset();
		if (isConnected || busy) return false;
		Log("ConnectUsingSettings " + gameVersion);
		PhotonNetwork.gameVersion = gameVersion;
		busy = true;
		Post("OnConnectedToPhoton", b => b.OnConnectedToPhoton(), () => isConnected = true, ConnectTime);
		Post("OnConnectedToMaster", b => b.OnConnectedToMaster(), () => busy = false, ConnectTime);
		return true;
	}

	public static bool Reconnect()
	{
		return ConnectUsingSettings(gameVersion);
	}

	// The lobby has no open room to join: the only player leaves each room it was in, and an empty room closes.
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
	{
		Log("JoinRandomRoom in " + typedLobby);
		if (!Ready("JoinRandomRoom")) return false;
		busy = true;
		Post("OnPhotonRandomJoinFailed", b => b.OnPhotonRandomJoinFailed(new object[] { (short)32760, "No match found" }), () => busy = false);
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		Log("JoinRoom '" + roomName + "'");
		if (!Ready("JoinRoom")) return false;
		Hashtable properties = GameServer.OtherRoom(roomName);
		if (properties != null)
		{
			EnterRoom(roomName, new RoomOptions { CustomRoomProperties = properties }, null, false);
			return true;
		}
		busy = true;
		Post("OnPhotonJoinRoomFailed", b => b.OnPhotonJoinRoomFailed(new object[] { (short)32758, "Game does not exist" }), () => busy = false);
		return true;
	}

	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		Log("JoinOrCreateRoom '" + roomName + "' in " + typedLobby);
		if (!Ready("JoinOrCreateRoom")) return false;
		EnterRoom(roomName, roomOptions, typedLobby);
		return true;
	}

	// Leaving goes back to the master server: OnLeftRoom, then (a connect later) OnConnectedToMaster again.
	public static bool LeaveRoom()
	{
		Log("LeaveRoom");
		if (!inRoom) return false;
		LeaveServerRoom();
		busy = true;
		Post("OnLeftRoom", b => b.OnLeftRoom());
		Post("OnConnectedToMaster", b => b.OnConnectedToMaster(), () => busy = false, ConnectTime);
		return true;
	}

	// Client events go to the game-server stand-in only (not echoed back).
	public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
	{
		if (!inRoom)
		{
			Log("RaiseEvent " + eventCode + " failed: not in a room. " + eventContent);
			return false;
		}
		GameServer.ClientEvent(eventCode, eventContent);
		return true;
	}

	// The web service's answer comes back to OnWebRpcResponse on a later frame.
	public static bool WebRpc(string name, object parameters)
	{
		if (!connected)
		{
			Log("WebRpc " + name + " failed: not connected.");
			return false;
		}
		OperationResponse response = GameServer.WebRpc(name, parameters as IDictionary);
		Post("OnWebRpcResponse " + name, b => b.OnWebRpcResponse(response));
		return true;
	}

	static bool Ready(string operation)
	{
		if (connectedAndReady && !inRoom) return true;
		Log(operation + " failed: not connected and ready on the master server.");
		return false;
	}

	// Only the rooms the game server lists for other players exist besides the client's own, so joining or creating any
	// other makes a new room (create); either way the local player is its master client.
	static void EnterRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, bool create = true)
	{
		busy = true;
		Room newRoom = new Room { name = roomName, lobby = typedLobby };
		Merge(newRoom.customProperties, roomOptions.CustomRoomProperties);
		Action enter = () => { currentRoom = newRoom; GameServer.RoomEntered(newRoom); };
		if (create) Post("OnCreatedRoom", b => b.OnCreatedRoom(), enter);
		Post("OnJoinedRoom", b => b.OnJoinedRoom(), () => { if (!create) enter(); busy = false; });
	}

	static void LeaveServerRoom()
	{
		if (currentRoom != null) GameServer.RoomLeft(currentRoom);
		currentRoom = null;
		PhotonHandler.DropEvents();
	}

	// The engine stand-in's Reset (a new scenario in the same process) destroys the handler object: start afresh too.
	static void EngineReset()
	{
		if (PhotonHandler.WasDestroyed) GameServer.Reset();
	}

	internal static void Merge(Hashtable target, Hashtable values)
	{
		if (values == null) return;
		foreach (KeyValuePair<object, object> item in values)
		{
			if (item.Value == null) target.Remove(item.Key);
			else target[item.Key] = item.Value;
		}
	}

	// Queues a PUN callback for every live PunBehaviour (for the next frame, or delay seconds later), after an optional state change.
	internal static void Post(string name, Action<PunBehaviour> callback, Action change = null, float delay = 0f)
	{
		PhotonHandler.Enqueue(new PhotonHandler.Item { Name = name, Change = change, Callback = callback, Delay = delay });
	}

	internal static void Log(string text)
	{
		EngineHost.Log("[Photon] " + text);
	}
}

// PUN's connection peer: src only flushes its outgoing commands, which here have always gone already.
public class NetworkingPeer
{
	public bool SendOutgoingCommands() { return false; }
}
