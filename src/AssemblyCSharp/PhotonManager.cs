/*
 * Keeps one persistent instance that connects to Photon, joins or creates table rooms and forwards
 * PUN events to whichever IPhotonCallbacks was attached last. Connect2Server stores a pair of
 * one-shot actions; OnConnectedToMaster (through RunConnectedAction) or OnDisconnectedFromPhoton
 * consumes and clears both, so only one of them fires. Every WebRPC is queued with its request
 * data, and on reply TakeRequest removes the oldest queued request of that RPC name so the handler
 * can read request fields such as Action or DeviceType. Successful replies are rewritten to JSON,
 * parsed into typed models and posted as notifications; failures go to WebRpcFailed.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using JsonFx.Json;
using UnityEngine;
using static JsonData.JsonUtils;

namespace AssemblyCSharp
{
	/// <summary>
	/// Wraps PhotonNetwork for the game: connects, joins the tables, maps PUN's callbacks onto the one attached
	/// IPhotonCallbacks, sends the WebRPCs and turns each reply into what its listeners read (a notification with the
	/// reply's model, or OnLoginApiSuccess for a login). Lives on a DontDestroyOnLoad object of the splash scene.
	/// </summary>
	public class PhotonManager : Photon.PunBehaviour
	{
		/// <summary>
		/// Set by the first Awake; later copies destroy their own GameObject and leave this
		/// reference unchanged.
		/// </summary>
		public static PhotonManager Instance = null;

		// True while a join should go to a buddy's existing room rather than make one.
		public bool onInvite;

		/// <summary>
		/// Set true in OnConnectedToMaster and false in OnLeftRoom and OnDisconnectedFromPhoton;
		/// the setter is public, so other code can change it too.
		/// </summary>
		public bool IsReadyToCreateRoom { get; set; }

		/// <summary>
		/// Single listener slot, null until Attach; every PUN callback checks it, so events before
		/// Attach reach no listener, though OnConnectedToMaster still fetches common data and runs
		/// the pending connect action.
		/// </summary>
		IPhotonCallbacks Callbacks;
		/// <summary>
		/// One-shot actions from the latest Connect2Server; a second call before completion
		/// overwrites the first pair, whose actions then never run.
		/// </summary>
		Action OnConnected, OnConnectFailed;
		/// <summary>
		/// Never reset, so defaultuserdatanew is sent only on the first OnConnectedToMaster, not
		/// after reconnects or leaving a room.
		/// </summary>
		bool CommonDataRequested;
		// The requests still waiting for their reply, oldest first (the reply names only the RPC).
		readonly List<KeyValuePair<string, Dictionary<string, string>>> Requests = new List<KeyValuePair<string, Dictionary<string, string>>>();

		void Awake()
		{
			// The first instance claims Instance; a duplicate destroys its own GameObject.
			if (Instance == null)
				Instance = this;
			else if (Instance != this)
				Destroy(gameObject);
			DontDestroyOnLoad(gameObject);
		}

		// The last one attached gets the callbacks.
		public void Attach(IPhotonCallbacks Callbacks)
		{
			this.Callbacks = Callbacks;
		}

		/// <summary>
		/// Connects to the master server if not yet connected. OnConnected runs once the client is on the master
		/// server and ready to join (at once if it already is); OnConnectFailed if the connection drops first.
		/// </summary>
		public void Connect2Server(Action OnConnected, Action OnConnectFailed)
		{
			// Stored before the state check so a connection still in progress, or a client inside
			// a room, finishes later through OnConnectedToMaster or a disconnect with these
			// actions.
			this.OnConnected = OnConnected;
			this.OnConnectFailed = OnConnectFailed;
			// Ready and out of a room: the action runs now. Connected but in a room or still
			// handshaking: neither branch runs and the actions wait. Not connected: connect with
			// the application version as PUN's game version, which keeps different builds apart.
			if (PhotonNetwork.connectedAndReady && !PhotonNetwork.inRoom) {
				RunConnectedAction();
			} else if (!PhotonNetwork.connected) {
				PhotonNetwork.ConnectUsingSettings(Application.version);
			}
		}

		public bool IsConnected()
		{
			return PhotonNetwork.connectedAndReady;
		}

		public void JoinRandomGame(string LobbyName)
		{
			VLog.d(GetType().Name.Colored(Colors.darkblue) + ":::::JoinRandomGame::::" + LobbyName);
			// No expected properties and 0 for any player limit, in the named default-type lobby;
			// a miss comes back as OnPhotonRandomJoinFailed.
			PhotonNetwork.JoinRandomRoom(null, 0, MatchmakingMode.FillRoom, new TypedLobby(LobbyName, LobbyType.Default), null);
		}

		/// <summary>
		/// Joins the room of that name in the lobby, creating it with the table's limits as room properties; a buddy's
		/// room (onInvite) is only joined.
		/// </summary>
		public void CreateAndJoinGame(string LobbyName, string RoomName, string BootAmount, string MaxPot, string MaxBlind, string MaxChaal, string TableId, string TableType, GameSpeedMode Speed)
		{
			VLog.d(GetType().Name.Colored(Colors.darkblue) + string.Format(":::::CreateAndJoinGame:::: Lobby:{0} Room:{1} Boot:{2} MaxPot:{3} MaxBlind:{4} MaxChaal:{5} TableId:{6} TableType:{7} Speed:{8} Invite:{9}", LobbyName, RoomName, BootAmount, MaxPot, MaxBlind, MaxChaal, TableId, TableType, Speed, onInvite));
			TypedLobby Lobby = new TypedLobby(LobbyName, LobbyType.Default);
			// An invite only joins the named room and ignores the limits and lobby; if that room
			// is gone the failure arrives as OnPhotonJoinRoomFailed and then RoomJoinFailed.
			if (onInvite) {
				PhotonNetwork.JoinRoom(RoomName);
				return;
			}
			RoomOptions Options = new RoomOptions();
			Options.MaxPlayers = 7;
			Options.CustomRoomProperties = new Hashtable();
			Options.CustomRoomProperties["BootAmount"] = BootAmount;
			Options.CustomRoomProperties["MaxPot"] = MaxPot;
			Options.CustomRoomProperties["MaxBlind"] = MaxBlind;
			Options.CustomRoomProperties["MaxChaal"] = MaxChaal;
			Options.CustomRoomProperties["TableId"] = TableId;
			Options.CustomRoomProperties["TableType"] = TableType;
			// The speed is stored by its enum name, such as "FAST", not its number.
			Options.CustomRoomProperties["GameSpeed"] = Speed.ToString();
			// Only the keys listed here are visible in the lobby's room list before joining; the
			// others are readable only inside the room.
			Options.CustomRoomPropertiesForLobby = new string[] { "BootAmount", "MaxPot", "MaxBlind", "MaxChaal", "TableId", "TableType", "GameSpeed" };
			// Joins an existing room of this name, keeping that room's own properties, or creates
			// it with Options; a creation raises OnCreatedRoom and then OnJoinedRoom.
			PhotonNetwork.JoinOrCreateRoom(RoomName, Options, Lobby);
		}

		public void WebRPC(string Name, Dictionary<string, string> Data)
		{
			// Queued before sending because a reply is matched back only by RPC name; if WebRpc
			// returns false nothing was sent, so the entry just added is removed again.
			Requests.Add(new KeyValuePair<string, Dictionary<string, string>>(Name, Data));
			if (!PhotonNetwork.WebRpc(Name, Data)) {
				Requests.RemoveAt(Requests.Count - 1);
			}
		}

		void RunConnectedAction()
		{
			// Both fields are cleared before invoking, so the action runs once even if it calls
			// Connect2Server again, and a later disconnect won't fire the failure action for a
			// finished connection.
			Action Connected = OnConnected;
			OnConnected = null;
			OnConnectFailed = null;
			if (Connected != null) {
				Connected();
			}
		}

		// The common data (sign-up benefit, table rules, chat messages) is fetched once the first connection is up.
		void GetCommonData()
		{
			CommonDataRequested = true;
			// "IPhone" only on the iOS player; every other platform, the editor included, reports
			// "Android".
			Dictionary<string, string> SentData = new Dictionary<string, string> {
				{ "DeviceType", Application.platform == RuntimePlatform.IPhonePlayer ? "IPhone" : "Android" },
			};
			WebRPC("defaultuserdatanew", SentData);
		}

		#region PUN callbacks
		public override void OnConnectedToPhoton()
		{
			if (Callbacks != null) {
				Callbacks.ServerConnected();
			}
		}

		public override void OnConnectedToMaster()
		{
			// Order: mark ready, request common data once, run the pending connect action, then
			// notify the listener.
			IsReadyToCreateRoom = true;
			if (!CommonDataRequested) {
				GetCommonData();
			}
			RunConnectedAction();
			if (Callbacks != null) {
				Callbacks.ConnectedToMaster();
			}
		}

		public override void OnDisconnectedFromPhoton()
		{
			// The success action is cleared too, so a pending Connect2Server ends with exactly one
			// of its two actions.
			IsReadyToCreateRoom = false;
			Action Failed = OnConnectFailed;
			OnConnected = null;
			OnConnectFailed = null;
			if (Failed != null) {
				Failed();
			}
			if (Callbacks != null) {
				Callbacks.ServerDisconnected();
			}
		}

		public override void OnCreatedRoom()
		{
			if (Callbacks != null) {
				Callbacks.RoomCreated();
			}
		}

		public override void OnJoinedRoom()
		{
			if (Callbacks != null) {
				Callbacks.RoomJoined();
			}
		}

		// Back on the master server only with OnConnectedToMaster.
		public override void OnLeftRoom()
		{
			IsReadyToCreateRoom = false;
		}

		public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
		{
			// codeAndMsg holds the error code followed by the message.
			VLog.d(GetType().Name.Colored(Colors.darkblue) + ":::::OnPhotonRandomJoinFailed::::" + codeAndMsg[0] + " " + codeAndMsg[1]);
			if (Callbacks != null) {
				Callbacks.RandomRoomJoinFailed();
			}
		}

		public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
		{
			VLog.d(GetType().Name.Colored(Colors.darkblue) + ":::::OnPhotonJoinRoomFailed::::" + codeAndMsg[0] + " " + codeAndMsg[1]);
			if (Callbacks != null) {
				Callbacks.RoomJoinFailed();
			}
		}

		public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
		{
			VLog.d(GetType().Name.Colored(Colors.darkblue) + ":::::OnPhotonCreateRoomFailed::::" + codeAndMsg[0] + " " + codeAndMsg[1]);
			// A failed create reaches the listener as an ordinary join failure.
			if (Callbacks != null) {
				Callbacks.RoomJoinFailed();
			}
		}

		public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
		{
			if (Callbacks != null) {
				Callbacks.PlayerConnected(newPlayer);
			}
		}

		public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
		{
			if (Callbacks != null) {
				Callbacks.PlayerDisconnected(otherPlayer);
			}
		}

		public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
		{
			if (Callbacks != null) {
				// PUN packs the player and the changed properties into one array; they are
				// unpacked here for the listener.
				Callbacks.PlayerPropertiesChanged((PhotonPlayer)playerAndUpdatedProps[0], (Hashtable)playerAndUpdatedProps[1]);
			}
		}

		public override void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
		{
			if (Callbacks != null) {
				Callbacks.RoomPropertiesChanged(propertiesThatChanged);
			}
		}
		#endregion

		#region WebRPC replies
		/// <summary>
		/// Routes a WebRPC reply by the RPC's name (and the request's Action where one RPC serves several lists).
		/// </summary>
		public override void OnWebRpcResponse(OperationResponse response)
		{
			// TakeRequest runs before the return-code check, so a failed reply still removes its
			// queued request.
			WebRpcResponse Reply = new WebRpcResponse(response);
			Dictionary<string, string> Request = TakeRequest(Reply.Name);
			// Null when no queued request matched or it had no Action key; addbuddy and BlockUser
			// then post nothing.
			string Action = Request != null && Request.ContainsKey("Action") ? Request["Action"] : null;
			// The reply parameters are written back to JSON so JsonUtility can fill the typed
			// models below; missing parameters become an empty object.
			string Json = new JsonWriter().Write(Reply.Parameters ?? new Dictionary<string, object>());
			VLog.d(GetType().Name.Colored(Colors.darkblue) + ":::::OnWebRpcResponse::::" + Reply.Name + " ReturnCode:" + Reply.ReturnCode + " " + Reply.DebugMessage + "\n" + Json);
			// Any nonzero return code ends here; no success notification is posted.
			if (Reply.ReturnCode != 0) {
				WebRpcFailed(Reply);
				return;
			}
			switch (Reply.Name) {
			case "createguestprofile":
			case "CreateProfile":
				UserPojo User = JsonUtility.FromJson<UserPojo>(Json);
				// UserNameAlready is compared as the string "true" and AlreadyPlaying as a bool;
				// only a login hitting neither builds a PlayerDataModel.
				if ("true".Equals(User.UserNameAlready)) {
					this.PostNotification("AlreadyExists", User);
				} else if (User.AlreadyPlaying) {
					this.PostNotification("Alreadylogin", User);
				} else {
					PlayerDataModel PlayerData = new PlayerDataModel();
					// Taken from the queued request; an empty string when no request was found or
					// it had no DeviceType.
					PlayerData.PlatformName = Request != null && Request.ContainsKey("DeviceType") ? Request["DeviceType"] : string.Empty;
					PlayerData.SaveFromUserResponse(User);
					if (Callbacks != null) {
						Callbacks.OnLoginApiSuccess(PlayerData);
					}
				}
				break;
			case "defaultuserdatanew":
				PlayerConfig.SaveCommonData(JsonUtility.FromJson<CommonUserDataPojo>(Json));
				this.PostNotification("SignUpBenefit");
				this.PostNotification("PhotonManager.InfoDataReceived");
				break;
			case "getuserdatanew":
				PlayerConfig.SaveCommonUserData(JsonUtility.FromJson<CommonUserData>(Json));
				this.PostNotification("PhotonManager:ScoreReceived");
				break;
			case "buddycount":
				BuddyCountRespo Count = JsonUtility.FromJson<BuddyCountRespo>(Json);
				// The loaded scene decides whose badge gets the request count: the game table's or
				// the lobby's.
				if (Application.loadedLevelName == "TeenPattiGamePlay") {
					this.PostNotification("GameNotification_OnGameBoard", Count.RequestCount);
				} else {
					this.PostNotification("GameNotification_OnLobby", Count.RequestCount);
				}
				this.PostNotification("OnlineNotification_OnLobby", Count.BuddyOnline);
				break;
			// Four RPCs share one reply model and one notification.
			case "UpdatePoints":
			case "UpdateHammer":
			case "planpurchase":
			case "getscorewithsessionkeyappversion":
				this.PostNotification("UpdateUserData", JsonUtility.FromJson<GetScorePojo>(Json));
				break;
			case "userlogout":
				// Logout happens only when Status is true; otherwise the reply is ignored.
				if (JsonUtility.FromJson<UserLogoutModel>(Json).Status) {
					GameController.Instance.Logout();
				}
				break;
			case "getplayerstatics":
				// Posts the raw parameter dictionary first, then the parsed statistics model,
				// under two notifications.
				this.PostNotification("SetPlayerMessage", Reply.Parameters);
				this.PostNotification("PlayerStaticsData", JsonUtility.FromJson<PlayerStatics>(Json));
				break;
			case "getleaderboard":
				this.PostNotification(LeaderboardPopup.SET_LEADERBOARD, JsonUtility.FromJson<LeaderBoard>(Json));
				break;
			case "getplayontable":
				this.PostNotification("playontablelist", new List<RenraDexTable>(JsonUtility.FromJson<RenraDexTableList>(Json).RenraDexTable));
				break;
			case "getplanlist":
				this.PostNotification("AllBUYDATA", JsonUtility.FromJson<PlanPurchagePojo>(Json));
				break;
			case "getspecialplanlist":
				this.PostNotification("getspecialoffer", JsonUtility.FromJson<PlanPurchagePojo>(Json));
				break;
			case "createtable":
				this.PostNotification("PrivateTableData", JsonUtility.FromJson<JsonData.JsonUtils.CreatePrivateTable>(Json));
				break;
			case "jointable":
				JsonData.JsonUtils.CreatePrivateTable Table = JsonUtility.FromJson<JsonData.JsonUtils.CreatePrivateTable>(Json);
				// An empty TableName counts as an invalid code, the same notification a failed
				// jointable reply gets in WebRpcFailed.
				if (string.IsNullOrEmpty(Table.TableName)) {
					this.PostNotification("PrivateTablePopupScript.CodeInvalid");
				} else {
					this.PostNotification("PrivateTableData", Table);
				}
				break;
			case "redeemreferral":
				this.PostNotification("EnterCodeTableResponse", JsonUtility.FromJson<RefrralCodeData>(Json));
				break;
			case "readnotification":
				this.PostNotification("ReciveInboxResponse", JsonUtility.FromJson<RefrralCodeData>(Json));
				break;
			case "notificationlist":
				this.PostNotification("GetNotificationList", JsonHelper.FromJson<InboxData>(Json));
				break;
			case "redeembonus":
				this.PostNotification("RedeemBonus", JsonUtility.FromJson<BonusData>(Json));
				break;
			case "redeemvideobonus":
				this.PostNotification("VideoBonus", JsonUtility.FromJson<BonusData>(Json));
				break;
			case "RedeemOffer":
				this.PostNotification("OfferData", JsonUtility.FromJson<GiftPojo>(Json));
				break;
			case "updateprofilepic":
				this.PostNotification("UpdateImageProfilePic", JsonUtility.FromJson<AvtarPojo>(Json));
				break;
			case "addbuddy":
				// One RPC, several result shapes: the queued request's Action picks the model; any
				// other Action posts nothing.
				if (Action == "getNotificationList") {
					this.PostNotification("set_notification_list", JsonUtility.FromJson<AddBuddyResponse_Array>(Json));
				} else if (Action == "getBuddyList") {
					this.PostNotification("set_add_buddy_list", JsonUtility.FromJson<BuddyList_Array>(Json));
				} else if (Action == "removeBuddy") {
					this.PostNotification("remove_buddy_success");
				}
				break;
			case "BlockUser":
				if (Action == "blockUserList") {
					this.PostNotification("set_block_buddy_list", JsonUtility.FromJson<BuddyList_Array>(Json));
				} else if (Action == "removeBlock") {
					this.PostNotification("unblock_buddy_success");
				}
				break;
			case "getfblist":
				this.PostNotification("set_friend_list", JsonUtility.FromJson<FBFriendList_Array>(Json));
				break;
			case "getbuddytableinfo":
				// Asked from the buddy list or the Facebook friend list; the open list's items listen.
				BuddyGameTableInfo TableInfo = JsonUtility.FromJson<BuddyGameTableInfo>(Json);
				this.PostNotification("buddy_game_table_info_on_buddy", TableInfo);
				this.PostNotification("buddy_game_table_info_on_fb", TableInfo);
				break;
			case "buddygiftcoin":
				TransferChips_RPC_GET Transfer = JsonUtility.FromJson<TransferChips_RPC_GET>(Json);
				this.PostNotification("chips_send_success_on_buddy", Transfer);
				this.PostNotification("chips_send_success_on_fb", Transfer);
				this.PostNotification("NotificationSent", Json);
				break;
			case "dealerlist":
				// Dealers are posted under the same notification as the buddy list.
				this.PostNotification("set_add_buddy_list", new List<DealerList>(JsonHelper.FromJson<DealerList>(Json)));
				break;
			case "getgiftlist":
				this.PostNotification("SET_GIFT_DATA", Reply.Parameters);
				break;
			case "scratchcards":
				this.PostNotification("scratchcards", JsonUtility.FromJson<ScratchCardList>(Json));
				break;
			case "dailybonusslot":
				this.PostNotification("dailybonusslot", JsonUtility.FromJson<SlotGameCards>(Json));
				// Any RPC name not listed here is logged above and otherwise ignored.
				break;
			}
		}

		// A failed request reaches the error branch its listener has: a login shows "already logged in" handling
		// (the overlay goes), a table code is reported invalid. Other failures are only logged.
		void WebRpcFailed(WebRpcResponse Reply)
		{
			VLog.d(GetType().Name.Colored(Colors.darkblue) + (":::::WebRpc failed::::" + Reply.Name + " " + Reply.ReturnCode + " " + Reply.DebugMessage).Colored(Colors.red));
			// A failed login puts the server's debug message into LogoutMsg of an otherwise empty
			// UserPojo and reuses the Alreadylogin path.
			if (Reply.Name == "createguestprofile" || Reply.Name == "CreateProfile") {
				UserPojo User = new UserPojo();
				User.LogoutMsg = Reply.DebugMessage;
				this.PostNotification("Alreadylogin", User);
			} else if (Reply.Name == "jointable") {
				this.PostNotification("PrivateTablePopupScript.CodeInvalid");
			}
		}

		Dictionary<string, string> TakeRequest(string Name)
		{
			// FindIndex gives the oldest request of this name, so same-name replies pair in
			// sending order: two getbuddytableinfo calls for A then B pair the first reply with
			// A's request.
			int Index = Requests.FindIndex(r => r.Key == Name);
			if (Index < 0) {
				// A reply with no queued request gives null, which callers read as no Action and
				// no DeviceType.
				return null;
			}
			Dictionary<string, string> Request = Requests[Index].Value;
			Requests.RemoveAt(Index);
			return Request;
		}
		#endregion
	}
}
