// Stand-in for Photon PUN Classic 1.x's small types (PhotonPlayer, Room, RoomOptions, TypedLobby, RaiseEventOptions, PunRPC, WebRpcResponse ...), one local client, no network.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public enum PhotonTargets { All }

public enum ReceiverGroup { All = 1 }

public enum LobbyType { Default = 0 }

public enum MatchmakingMode { FillRoom = 0 }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class RaiseEventOptions
{
	public ReceiverGroup Receivers;
}

public class TypedLobby
{
	public string Name;
	public LobbyType Type;
	public TypedLobby(string name, LobbyType type) { Name = name; Type = type; }
	public override string ToString() { return string.Format("lobby '{0}'[{1}]", Name, Type); }
}

public class RoomOptions
{
	public byte MaxPlayers;
	public Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby;
}

public class Room
{
	public string name;
	public TypedLobby lobby;
	public Hashtable customProperties = new Hashtable();
}

public class PhotonPlayer
{
	public readonly int ID;
	public Hashtable customProperties = new Hashtable();

	public PhotonPlayer(int actorID)
	{
		ID = actorID;
	}

	// Sets the player's properties (a null value removes a key); in a room the players get OnPhotonPlayerPropertiesChanged.
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		PhotonNetwork.Merge(customProperties, propertiesToSet);
		UnityEngine.EngineHost.Log("[Photon] player " + ID + " SetCustomProperties " + propertiesToSet);
		if (PhotonNetwork.inRoom)
			PhotonNetwork.Post("OnPhotonPlayerPropertiesChanged", b => b.OnPhotonPlayerPropertiesChanged(new object[] { this, propertiesToSet }));
	}

	// Only the local player is in the room; the table's bots have actor numbers that no player holds.
	public static PhotonPlayer Find(int ID)
	{
		return PhotonNetwork.inRoom && ID == PhotonNetwork.player.ID ? PhotonNetwork.player : null;
	}

	public override string ToString() { return "#" + ID; }
}

// PUN's view of a WebRPC answer: the RPC's name, the web service's ResultCode and Message, and its Data.
public class WebRpcResponse
{
	public const byte UriPath = 209, WebRpcParameters = 208, WebRpcReturnCode = 207, WebRpcReturnMessage = 206;

	public string Name { get; private set; }
	public int ReturnCode { get; private set; }
	public string DebugMessage { get; private set; }
	public Dictionary<string, object> Parameters { get; private set; }

	public WebRpcResponse(OperationResponse response)
	{
		Name = response[UriPath] as string;
		object code = response[WebRpcReturnCode];
		ReturnCode = code == null ? -1 : Convert.ToInt32(code);
		DebugMessage = response[WebRpcReturnMessage] as string;
		Parameters = response[WebRpcParameters] as Dictionary<string, object>;
	}
}
