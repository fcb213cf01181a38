/*
 * Serves as the app's single long-lived controller between the UI scenes and a Photon connection
 * held by PhotonManager. Most public methods read the stored player from PlayerConfig, build a
 * string-to-string payload, log it as JSON, and send it as a named WebRPC. Some also raise Photon
 * events so other clients in the room see the same action. The join methods store table settings
 * in public fields first, then JoinGame turns those fields and the server's table rules into a
 * lobby name and table values, saves them to a short switch-table history, and either joins a
 * random room or creates one. Connection and room callbacks come back through IPhotonCallbacks and
 * are passed on to the scene set by AttachScene.
 */
using Facebook.Unity;
using JsonFx.Json;
using static JsonData.JsonUtils;
using Photon;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace AssemblyCSharp
{
	/// <summary>
	/// PhotonManager can call back into this class through IPhotonCallbacks only after Start or
	/// AttachScene has attached it.
	/// </summary>
	public class GameController : MonoBehaviour, IGameController, IPhotonCallbacks
	{
		/// <summary>
		/// Set by the first instance to run Awake. Other classes and this class's own join code
		/// read the game type and chaal type through it.
		/// </summary>
		public static GameController Instance = null;
		/// <summary>
		/// The scene that receives forwarded connection, room and login callbacks. It is null
		/// between DetachScene and the next AttachScene, and callbacks are dropped while it is
		/// null.
		/// </summary>
		IBaseScene Scene;
		/// <summary>
		/// Cached in Start, so every WebRPC and join method needs Start to have run first.
		/// </summary>
		PhotonManager PhotonInstance;
		GameType Type;
		PrivateGameMode PrivateMode;
		GameSpeedMode SpeedMode;
		UserType userType;
		LeaderBoardSet LeaderType;
		RENRADEXChaalType ChaalType;

		/// <summary>
		/// JoinPrivateGame writes these values. JoinGame and SaveTableData read them later, so they
		/// keep the last private or buddy table's values until the next JoinPrivateGame call
		/// overwrites them.
		/// </summary>
		public string RoomName,
		MexBet,
		BetValue,
		MaxPotValue,
		Id,
		TableType;

		public static bool IsKickedPlayerByTimeOut;

		public BuddyListItemHandler currentBuddyListItem;

		/// <summary>
		/// These properties and the Set methods further down read and write the same backing
		/// fields, so either route changes the state that JoinGame reads.
		/// </summary>
		public GameType TypeOfGame
		{
			get{
				return Type;
			}
			set{ 
				Type = value;
			}
		}
		public PrivateGameMode TypeOfPrivate
		{
			get{
				return PrivateMode;
			}
			set{ 
				PrivateMode = value;
			}
		}
		public GameSpeedMode ModeOfSpeed
		{
			get{
				return SpeedMode;
			}
			set{ 
				SpeedMode = value;
			}
		}
		public UserType TypeOfUser
		{
			get{
				return userType;
			}
			set{ 
				userType = value;
			}
		}
		public RENRADEXChaalType TypeOfChaal
		{
			get{
				return ChaalType;
			}
			set{ 
				ChaalType = value;
			}
		}
		public LeaderBoardSet TypeOfLeader
		{
			get{
				return LeaderType;
			}
			set{ 
			LeaderType = value;
			}
		}

		/// <summary>
		/// Clears the locally stored player data before loading the login scene. No server call is
		/// made here.
		/// </summary>
		public void Logout()
		{
			VLog.d(GetType().Name.Colored(Colors.darkblue)+":::::Logout Success:::::::::");
			PlayerConfig. Clear();
			SceneManager.LoadScene("login_scene");
		}
		/// <summary>
		/// The first instance becomes the shared Instance. A later duplicate destroys its own
		/// GameObject. DontDestroyOnLoad keeps the controller alive across scene loads, such as the
		/// one Logout triggers.
		/// </summary>
		void Awake() 
		{
			if (Instance == null)
				Instance = this;
			else if (Instance != this)
				Destroy(gameObject); 
			DontDestroyOnLoad(gameObject);
		}
		/// <summary>
		/// Attaches to PhotonManager here rather than in Awake, so PhotonManager.Instance can set
		/// itself up in its own Awake first.
		/// </summary>
		void  Start () {
			PhotonInstance = PhotonManager.Instance;
			PhotonInstance.Attach (this);
		}

		/// <summary>
		/// Stores the scene for the callback methods and attaches this controller to PhotonManager
		/// again. It needs PhotonInstance, which Start sets.
		/// </summary>
		public void AttachScene(IBaseScene BaseScene)
		{
			Scene = BaseScene;
			PhotonInstance.Attach (this);
		}

		public void DetachScene()
		{
			Scene = null;
		}
#region WEB_SERICE_METHODS
		/// <summary>
		/// Passes null for both callbacks. JoinBuddyGame passes lambdas to the same method.
		/// </summary>
		public void ConnectToServer()
		{
			PhotonInstance.Connect2Server (null,null);
		}
		public void UserLogin(string Password,string DoAction,string UserName)
		{
			// The device ID and platform label fill both the throwaway model and the payload. The
			// label is "Android" or "IPhone" on those platforms and an empty string anywhere else,
			// such as in the editor.
			string UniqueDeviceIdentifier = SystemInfo.deviceUniqueIdentifier;
			string PlatformName = string.Empty;
			if (Application.platform == RuntimePlatform.Android) {
				PlatformName = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				PlatformName = "IPhone";
			}
			// A new PlayerDataModel is built only so its default IsGuest value can be sent. It is
			// not saved.
			PlayerDataModel PlayerModel = new PlayerDataModel();
			PlayerModel.UniqueDeviceIdentifier = UniqueDeviceIdentifier;
			PlayerModel.PlatformName = PlatformName;
		
			// Name, email, picture and Facebook fields go out as empty strings, so the server
			// receives the same key set as in GuestLogin.
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"Name", string.Empty},
				{"FirstName", string.Empty},
				{"LastName", string.Empty},
				{"Password", Password},
				{"UserName", UserName},
				{"IsGuest", PlayerModel.IsGuest},
				{"Email", string.Empty},
				{"Pic", string.Empty},
				{"DeviceId", UniqueDeviceIdentifier},
				{"DeviceType", PlatformName},
				{"FacebookId", string.Empty},
				{"DoAction", DoAction},
				{"DeviceToken",PlayerConfig.GetDeviceToken()},
				{"Ip", Network.player.ipAddress}
			};
			// Logged through the masking helper, so the password appears as "****" in the log
			// while the real value is still sent.
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::UserLogin::::::::::::WebRpcConstants.CREATE_GUEST_PROFILE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToSafeJson (SentData));
			PhotonInstance.WebRPC("createguestprofile",SentData);
		}

		/// <summary>
		/// Sends the same createguestprofile call as UserLogin, but fills in the name, email and
		/// password fields that the caller supplies.
		/// </summary>
		public void GuestLogin(string Name,string Firstname,string LastName,string Email,string Password,string DoAction,string UserName)
		{
			string UniqueDeviceIdentifier = SystemInfo.deviceUniqueIdentifier;
			string PlatformName = string.Empty;
			if (Application.platform == RuntimePlatform.Android) {
				PlatformName = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				PlatformName = "IPhone";
			}
			PlayerDataModel PlayerModel = new PlayerDataModel();
			PlayerModel.UniqueDeviceIdentifier = UniqueDeviceIdentifier;
			PlayerModel.PlatformName = PlatformName;
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"Name", Name},
				{"FirstName", Firstname},
				{"LastName", LastName},
				{"Password", Password},
				{"UserName", UserName},
				{"IsGuest", PlayerModel.IsGuest},
				{"Email", Email},
				{"Pic", PlayerModel.ProfilePicUrl},
				{"DeviceId", UniqueDeviceIdentifier},
				{"DeviceType", PlatformName},
				{"FacebookId", PlayerModel.FacebookID},
				{"DoAction", DoAction},
				{"DeviceToken",PlayerConfig.GetDeviceToken()},
				{"Ip", Network.player.ipAddress}
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GuestLogin::::::::::::WebRpcConstants.CREATE_GUEST_PROFILE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToSafeJson (SentData));
			PhotonInstance.WebRPC("createguestprofile",SentData);
		}

		/// <summary>
		/// The only payload field is the caller-supplied user ID.
		/// </summary>
		public void Game_Logout(string UserID)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::Game_Logout::::::::::::WebRpcConstants.LOGOUT_PLAYER::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("userlogout",SentData);
		}
		/// <summary>
		/// Builds a Facebook profile request that sends CreateProfile with IsGuest set to "0".
		/// </summary>
		public void FacebookLogin(string FacebookId,string UserName,string Email,string ProfilePic,string FBFriendsIds)
		{
			string UniqueDeviceIdentifier = SystemInfo.deviceUniqueIdentifier;
			string PlatformName = string.Empty;
			if (Application.platform == RuntimePlatform.Android) {
				PlatformName = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				PlatformName = "IPhone";
			}
			PlayerDataModel PlayerModel = new PlayerDataModel();
			// Each field is normalised so that null becomes an empty string before it enters the
			// payload. For example, a null Email is sent as "".
			PlayerModel.UniqueDeviceIdentifier = string.IsNullOrEmpty(UniqueDeviceIdentifier)?string.Empty:UniqueDeviceIdentifier;
			PlayerModel.PlatformName = string.IsNullOrEmpty(PlatformName)?string.Empty:PlatformName;
			PlayerModel.FacebookID = string.IsNullOrEmpty(FacebookId)?string.Empty:FacebookId;
			PlayerModel.UserName = string.IsNullOrEmpty(UserName)?string.Empty:UserName;
			PlayerModel.UserEmail = string.IsNullOrEmpty(Email)?string.Empty:Email;
			PlayerModel.ProfilePicUrl = string.IsNullOrEmpty (ProfilePic) ? string.Empty : ProfilePic;
			PlayerModel.IsGuest = "0";
		
			// No Password, UserName or DoAction keys are sent here. FBFriendsIds goes out exactly
			// as the caller passed it, without the null normalisation used above.
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"Name", PlayerModel.UserName},
				{"IsGuest", PlayerModel.IsGuest},
				{"Email", PlayerModel.UserEmail},
				{"Pic", PlayerModel.ProfilePicUrl},
				{"DeviceId", UniqueDeviceIdentifier},
				{"DeviceType", PlatformName},
				{"FacebookId", PlayerModel.FacebookID},
				{"DeviceToken",PlayerConfig.GetDeviceToken()},
				{"FacebookFriendsIds",FBFriendsIds},
				{"Ip", Network.player.ipAddress}
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::FacebookLogin::::::::::::WebRpcConstants.CREATE_PROFILE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("CreateProfile",SentData); 
		}

		/// <summary>
		/// Sends the stored user ID, the running application version and the stored session key.
		/// </summary>
		public void GetScore()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			string verson = Application.version;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"AppVersion",verson},
				{"SessionKey",PlayerModel.SessionKey},
			};
			// The session key is replaced by "****" in the log only.
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetScore::::::::::::WebRpcConstants.GET_SCORE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToSafeJson (SentData));
			PhotonInstance.WebRPC("getscorewithsessionkeyappversion",SentData);
		}

		/// <summary>
		/// Always sends a fixed Points value of "100000" for the stored user, whatever the player's
		/// current score is.
		/// </summary>
		public void UpdateChips()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;

			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"Points", "100000"},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::UpdateChips::::::::::::WebRpcConstants.UPDATE_POINTS::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("UpdatePoints",SentData);
		}

		/// <summary>
		/// Always sends a fixed Hammer value of "100" for the stored user.
		/// </summary>
		public void UpdateHammer()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;

			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"Hammer", "100"},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::UpdateHammer::::::::::::WebRpcConstants.UPDATE_HAMMER::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("UpdateHammer",SentData);
		}

		/// <summary>
		/// The id argument becomes the payload key for points, so the caller chooses which field
		/// the server updates.
		/// </summary>
		public void updateScore(string id,string points, string Method="")
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{id,points},
				{"Method",Method},
			};
			// The local score is saved before the WebRPC goes out. The stored Score matches points
			// even if the server call later fails.
			PlayerModel.Score = points;
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::UpdateChips::::::::::::WebRpcConstants.UPDATE_POINTS::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PlayerConfig.SavePlayerData (PlayerModel);
			PhotonInstance.WebRPC("UpdatePoints",SentData);
		}
		/// <summary>
		/// Sends points under the "Hammer" key to the UpdateHammer call. The user ID comes from the
		/// stored player data.
		/// </summary>
		public void updateDiamonds(string userId, string points)
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"Hammer",points},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::UpdateHammer::::::::::::WebRpcConstants.UPDATE_HAMMER::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("UpdateHammer",SentData);
		}
		/// <summary>
		/// The Action value is always "all".
		/// </summary>
		public void GetLeaderBoard()
		{
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::Get LeaderBoard From Server.");
			Dictionary<string,string> SentData = new Dictionary<string, string> ();
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			SentData.Add ("UserId", UserID);
			SentData.Add ("Action", "all");
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetLeaderBoard::::::::::::WebRpcConstants.GET_LEADER_BOARD::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("getleaderboard", SentData);
		}
		/// <summary>
		/// Nothing is sent for a null or empty userId. Otherwise the player being viewed goes under
		/// UserId and the local player under PlayerUserID.
		/// </summary>
		public void GetPlayerStatics(string userId)
		{
			if (!string.IsNullOrEmpty (userId)) {
				PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
				string UserID = PlayerModel.UserID;
				VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::Get Player Statics From Server.");
				Dictionary<string,string> SentData = new Dictionary<string, string> ();
				SentData.Add ("UserId", userId);
				SentData.Add ("PlayerUserID", UserID);
				VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetPlayerStatics::::::::::::WebRpcConstants.GET_PLAYER_STATICS::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
				PhotonInstance.WebRPC ("getplayerstatics", SentData);
			}
		}
		/// <summary>
		/// The chaal type is sent under the key "ChalType".
		/// </summary>
		public void GetRenraDexTableList(string Game,string UserLevel,string chaalType)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> ();
			SentData.Add ("Game", Game);
			SentData.Add ("UserLevel", UserLevel);
			SentData.Add ("ChalType", chaalType);
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetRenraDexTableList::::::::::::WebRpcConstants.GET_PLAY_ON_TABLE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("getplayontable", SentData);
		}
		/// <summary>
		/// These setters only store values. Nothing is sent until a join method reads them.
		/// </summary>
		public void SetGameType(GameType Type)
		{
			this.Type = Type;
		}
		public void SetGameSpeedMode(GameSpeedMode SpeedMode)
		{
			this.SpeedMode = SpeedMode;
		}
		public void SetPrivateGamemode(PrivateGameMode PrivateMode)
		{
			this.PrivateMode = PrivateMode;
		}
		public void SetUserType(UserType userType)
		{
			this.userType = userType;
		}
		public void SeLeaderType(LeaderBoardSet LeaderType)
		{
			this.LeaderType = LeaderType;
		}
		public void SetChaalType(RENRADEXChaalType ChaalType)
		{
			this.ChaalType = ChaalType;
		}
		/// <summary>
		/// Starts a random join. If the random join fails, RandomRoomJoinFailed calls
		/// JoinGame(true), which creates a room instead.
		/// </summary>
		public void JoinGame(GameType Type)
		{
			this.Type = Type;
			PhotonUtils.SaveUserInPhoton();
			JoinGame(false);
		}
		/// <summary>
		/// Stores the table values for JoinGame, then always creates or joins a named room through
		/// JoinGame(true).
		/// </summary>
		public void JoinPrivateGame(GameType Type,string RoomName,string BetValue,string MexBet,string MaxPotValue,string Id="0",string TableType = null, bool IsBuddyJoin=false, PrivateGameMode GameModeForPrivate = PrivateGameMode.NONE)
		{
			this.Type = Type;
			this.RoomName = RoomName;
			this.BetValue = BetValue;
			this.MexBet = MexBet;
			this.MaxPotValue = MaxPotValue;
			this.TableType = TableType;
			this.Id = Id;
			PhotonUtils.SaveUserInPhoton();

			//To ensure if table type is coming blank then at least game play shoould not be dementioned
			if (GameModeForPrivate == PrivateGameMode.NORMAL) {
					this.TableType = "normal_table12";
			} else if (GameModeForPrivate == PrivateGameMode.HUKUM) {
				this.TableType = "hukum_table11";
			}

			// The buddy flag is given both to PhotonManager and to JoinGame, where it decides
			// whether a QuickPlay table reuses the stored room name.
			PhotonManager.Instance.onInvite = IsBuddyJoin;
			JoinGame(true, IsBuddyJoin);
		}
		/// <summary>
		/// Sends the version and plan category. GetBuySpecialOffer sends the same payload to a
		/// different call.
		/// </summary>
		public void GetBuyPlane(string Type,string verson)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"CurrentVersion", verson},
				{"PlanFor",Type},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetBuyPlane::::::::::::WebRpcConstants.GET_PLANE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("getplanlist",SentData);
		}
		public void GetBuySpecialOffer(string Type,string verson)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"CurrentVersion", verson},
				{"PlanFor",Type},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetBuySpecialOffer::::::::::::WebRpcConstants.GET_SPECIAL_OFFER::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("getspecialplanlist",SentData);
		}
		/// <summary>
		/// Sends the plan ID and purchase receipt together with the stored user ID.
		/// </summary>
		public void SendBuyPlane(string PlanId,string Receipt)
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{

				{"UserId", UserID},
				{"PlanId",PlanId},
				{"Receipt",Receipt}
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::SendBuyPlane::::::::::::WebRpcConstants.SEND_PLANE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("planpurchase",SentData);
		}
		/// <summary>
		/// Only the stored user ID is sent. The table details come from the server's reply.
		/// </summary>
		public void CreatePrivateTable()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID}
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::CreatePrivateTable::::::::::::WebRpcConstants.CREATE_PRIVATE_TABLE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("createtable",SentData);
		}
		public void SendReferalCode(string code)
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"ReferralCode",code},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::SendReferalCode::::::::::::WebRpcConstants.SEND_REFRRAL_CODE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("redeemreferral",SentData);
		}
		public void GetInbox()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetInbox::::::::::::WebRpcConstants.GET_INBOX_LIST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("notificationlist",SentData);
		}
		public void UpdateInboxStatus(string Id)
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"Id",Id},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::UpdateInboxStatus::::::::::::WebRpcConstants.UPDATE_INBOX_STATUS::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("readnotification",SentData);
		}
		public void GetInviteData()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetInviteData::::::::::::WebRpcConstants.INVITE_DATA::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("invitedata",SentData);
		}
		public void GetBonusTime()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetBonusTime::::::::::::WebRpcConstants.GET_BONUS_TIME::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("getbonustime",SentData);
		}
		public void GetRedeemBonus()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetRedeemBonus::::::::::::WebRpcConstants.GET_REDEEM_BONUS::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("redeembonus", SentData);
		}
		/// <summary>
		/// Sent with an empty payload, so the server gets no user ID from this call.
		/// </summary>
		public void SignUpBenefit()
		{
			Dictionary<string, string> SentData = new Dictionary<string, string>();
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::SignUpBenefit::::::::::::WebRpcConstants.GET_SIGNUP_BENEFIT::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("SignUpBenefit", SentData);
		}
		public void GetChatMessage()
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> ();
			PhotonInstance.WebRPC ("GetChatMessage", SentData);
		}
		/// <summary>
		/// The stored player data is read but not added to the payload, which stays empty.
		/// </summary>
		public void GetGameTableRules()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			Dictionary<string,string> SentData = new Dictionary<string, string> ();
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetGameTableRules::::::::::::WebRpcConstants.GAME_TABLE_RULES::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("getGameTableRules", SentData);
		}
		public void UpdateDeviceToken(string token)
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"DeviceToken",token},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::UpdateDeviceToken::::::::::::WebRpcConstants.UPDATE_DEVICE_TOKEN::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("updatedevicetoken",SentData);
		}
		public void GetGiftData()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetGiftData::::::::::::WebRpcConstants.GET_GIFT_DATA::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("RedeemOffer",SentData);
		}
		/// <summary>
		/// Also sent with an empty payload even though the user ID is read.
		/// </summary>
		public void GetRangeData()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			Dictionary<string,string> SentData = new Dictionary<string, string> ();
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetRangeData::::::::::::WebRpcConstants.GET_PANGEE_PLAN::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("getstageplan",SentData);
		}
		public void GetAvtarImage()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetAvtarImage::::::::::::WebRpcConstants.GET_AVTAR_IMAGE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("GetAvatarImage",SentData);
		}
		public void UpdateUserImage(string ImgUrl)
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"PicUrl",ImgUrl},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::UpdateUserImage::::::::::::WebRpcConstants.UPDATE_USER_IMAGE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("updateprofilepic",SentData);
		}
		/// <summary>
		/// Sends only the platform label, which is empty on platforms other than Android and
		/// iPhone.
		/// </summary>
		public void GetCommonData()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string PlatformName = string.Empty;
			if (Application.platform == RuntimePlatform.Android) {
				PlatformName = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				PlatformName = "IPhone";
			}
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"DeviceType",PlatformName},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetCommonData::::::::::::WebRpcConstants.DEFAULT_USER_DATA::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("defaultuserdatanew",SentData);
		}
		/// <summary>
		/// Sends the same three fields as GetScore, and the session key is masked in the log the
		/// same way.
		/// </summary>
		public void GetUserData()
		{
			string verson = Application.version;
			PlayerDataModel PlayerModel=PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"AppVersion",verson},
				{"SessionKey",PlayerModel.SessionKey},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetUserData::::::::::::WebRpcConstants.GET_USER_DATA::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToSafeJson (SentData));
			PhotonInstance.WebRPC("getuserdatanew",SentData);
		}
		/// <summary>
		/// Sends only the stored user ID.
		/// </summary>
		public void GetVideoBonus()
		{
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::Video Bonus From Server");
			PlayerDataModel PlayerModel=PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetVideoBonus::::::::::::WebRpcConstants.GET_VIDEO_BONUS::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("redeemvideobonus", SentData);
		}
#endregion
		/// <summary>
		/// Decides the lobby and table values, records them in the switch-table history, and then
		/// joins. When CreateRoom is true it creates a named room, otherwise it joins a random room
		/// in the lobby. If Photon is not connected, neither join happens, but the popup
		/// notification and the history save still run.
		/// </summary>
		void JoinGame(bool CreateRoom,bool IsBuddyJoin=false)
		{
			NotificationExtensions.PostNotification (this, "ShowPopup");
			string LobbyName = string.Empty,
			BootAmount = string.Empty,
			MaxPot = string.Empty,
			MaxChal = string.Empty,
			MaxBlind = string.Empty,
			TableId = string.Empty;
			// The server's table rules must already be cached. QuickPlay reads rules[0] and
			// RENRADEX reads rules[1], so a shorter array throws IndexOutOfRangeException.
			CommonUserDataPojo Common = PlayerConfig.GetCommonData ();
			TableInfo[] rules = Common.tablerules;
			// This local hides the Type field and reads the shared Instance, which is normally
			// this same object.
			GameType Type=GameController.Instance.TypeOfGame;
			GameSpeedMode SpeedMode=this.ModeOfSpeed;
			// QuickPlay takes every value from the first rule. RENRADEX takes boot, pot and chaal
			// values from the stored fields and only the blind limit from the second rule. The
			// private, Muflis and HUKUM types set only the lobby name and leave the values empty
			// at this stage.
			if (Type == GameType.QuickPlay_TABLE) 
			{
				LobbyName ="quickplay_table";
				BootAmount = rules[0].BootAmount.ToString ();
				MaxPot = rules [0].MaxPot.ToString ();
				MaxBlind = rules [0].MaxBlind.ToString ();
				MaxChal = rules[0].MaxChaal.ToString ();
			}
			else if (Type == GameType.RENRADEX_TABLE_NORMAL) 
			{
				LobbyName = "renradex_table";
				BootAmount = BetValue;
				MaxPot = MaxPotValue;
				MaxBlind = rules [1].MaxBlind.ToString ();
				MaxChal = MexBet;
			}
			else if(Type == GameType.PRIVATE_TABLE){
				LobbyName = "private_table";
			}
			//New Table Added Muflis
			else if (Type == GameType.MUFLIS_TABLE) 
			{
				LobbyName ="muflis_table10";
			}
			else if (Type == GameType.HUKUM) 
			{
				LobbyName ="hukum_table11";
			}
			Debug.Log (string.Format("Join Game Info####### Room Name::{0} ###### BetValue:::{1} ##### MexBet:::{2} ##### MaxPotValue::::{3} #### TableType:::{4}",RoomName,BetValue,MexBet,MaxPotValue,TableType));
			// The history is saved with the values picked above, before the stored room's values
			// can replace them below.
			SaveTableData (LobbyName,BootAmount,MaxBlind,MaxChal,MaxPot);
			if (CreateRoom) {
				if (PhotonInstance.IsConnected ()) {
					string UserId = PlayerConfig.GetPlayerData ().UserID;
					// The default room name is the user ID, an underscore, and an 18-digit local
					// timestamp down to ten-thousandths of a second. A user "42" therefore gets
					// "42_" followed by 18 digits.
					string RoomName = UserId + "_" + DateTime.Now.ToString ("yyyyMMddHHmmssffff");
					// When a room name is stored, private, RENRADEX and HUKUM tables reuse it and
					// take the stored bet values and table Id. QuickPlay does the same only when
					// joining through a buddy. If no room name is stored, the generated name is
					// used.
					if (Type == GameType.PRIVATE_TABLE && !string.IsNullOrEmpty(this.RoomName)) {
						RoomName = this.RoomName;
						BootAmount = BetValue;
						MaxPot = MaxPotValue;
						MaxChal =  MexBet;
						TableId = Id;
						RENRADEXChaalType ChalType = GameController.Instance.TypeOfChaal;
						// The blind limit becomes "4" for either chaal type. Any other chaal type
						// keeps the value chosen earlier.
						if (ChalType == RENRADEXChaalType.BLIND_CHAAL) {
							MaxBlind = "4";
						} else if (ChalType == RENRADEXChaalType.NORMAL_CHAAL) {
							MaxBlind = "4";
						}
					} else if(Type == GameType.RENRADEX_TABLE_NORMAL && !string.IsNullOrEmpty(this.RoomName)){
						RoomName = this.RoomName;
						BootAmount = BetValue;
						MaxPot = MaxPotValue;
						MaxChal =  MexBet;
						TableId = Id;
						RENRADEXChaalType ChalType = GameController.Instance.TypeOfChaal;
						if (ChalType == RENRADEXChaalType.BLIND_CHAAL) {
							MaxBlind = "4";
						} else if (ChalType == RENRADEXChaalType.NORMAL_CHAAL) {
							MaxBlind = "4";
						}
					} else if(Type == GameType.HUKUM && !string.IsNullOrEmpty(this.RoomName)){
						RoomName = this.RoomName;
						BootAmount = BetValue;
						MaxPot = MaxPotValue;
						MaxChal =  MexBet;
						TableId = Id;
						RENRADEXChaalType ChalType = GameController.Instance.TypeOfChaal;
						if (ChalType == RENRADEXChaalType.BLIND_CHAAL) {
							MaxBlind = "4";
						} else if (ChalType == RENRADEXChaalType.NORMAL_CHAAL) {
							MaxBlind = "4";
						}
					}
					else if(Type==GameType.QuickPlay_TABLE && !string.IsNullOrEmpty(this.RoomName) && IsBuddyJoin)
					{
						RoomName = this.RoomName;
						BootAmount = BetValue;
						MaxPot = MaxPotValue;
						MaxChal =  MexBet;
						TableId = Id;
						RENRADEXChaalType ChalType = GameController.Instance.TypeOfChaal;
						if (ChalType == RENRADEXChaalType.BLIND_CHAAL) {
							MaxBlind = "4";
						} else if (ChalType == RENRADEXChaalType.NORMAL_CHAAL) {
							MaxBlind = "4";
						}

					}
					// TableType and SpeedMode come straight from the fields, so they carry
					// whatever JoinPrivateGame or the setters last stored.
					PhotonInstance.CreateAndJoinGame(LobbyName, RoomName, BootAmount, MaxPot, MaxBlind,MaxChal,TableId, TableType, SpeedMode);
				}
			} else {
				// A random join needs only the lobby name.
				if (PhotonInstance.IsConnected ()) {
					PhotonInstance.JoinRandomGame (LobbyName);
				}
			}
		}

		/// <summary>
		/// Keeps a JSON list of the last two distinct tables joined. A new entry is added only when
		/// no saved entry has the current Id field as its TableId.
		/// </summary>
		public void SaveTableData(string LobbyName,string BootAmount,string MaxBlind,string MaxChal,string MaxPot)
		{
			//Just All Normally Joined Table
			List<SwitchTableGameInfo> SwitchTableDataList= new List<SwitchTableGameInfo>();
			// An empty or missing stored string leaves the list empty, so the first join always
			// adds an entry.
			string TableData = PlayerConfig.GetSwitchTableData ();
			if (!string.IsNullOrEmpty (TableData)) {
				JsonReader Reader = new JsonReader();
				SwitchTableDataList = Reader.Read<List<SwitchTableGameInfo>> (TableData);
			}
			// If a match is found, nothing changes and nothing is written back.
			if(SwitchTableDataList.Where(x=>x.TableId==Id).Count()>0)
			{
			}
			else{
				SwitchTableGameInfo TableInfo=new SwitchTableGameInfo();
				TableInfo.TableId= Id;
				// Game type, table type, room name, chaal type and user type come from the
				// controller's fields, while the lobby and bet values come from the arguments.
				TableInfo.GameType= Type;
				TableInfo.TableType= TableType;
				TableInfo.LobbyName= LobbyName;
				TableInfo.RoomName= RoomName;
				TableInfo.BootAmount= BootAmount;
				TableInfo.MaxBlind= MaxBlind;
				TableInfo.MaxChaal= MaxChal;
				TableInfo.MaxPot= MaxPot;
				TableInfo.ChaalType= ChaalType;
				TableInfo.UserType= userType;
				SwitchTableDataList.Add(TableInfo);
				// The oldest entry is dropped once the list has more than two entries. For
				// example, [A, B] plus C becomes [A, B, C] and then [B, C].
				if(SwitchTableDataList.Count()>2)
				{
					SwitchTableDataList.RemoveAt(0);
				}
				JsonWriter Writer = new JsonWriter();
				TableData = Writer.Write(SwitchTableDataList);
				PlayerConfig.SaveSwitchTableData(TableData);
			}
		}

		/// <summary>
		/// Sends the table number together with the stored user ID.
		/// </summary>
		public void JoinPrivateTable(string TableNumber)
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			string UserID = PlayerModel.UserID;
		
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"TableNo", TableNumber},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::JoinPrivateTable::::::::::::WebRpcConstants.JOIN_PRIVATE_TABLE::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("jointable",SentData);
		}
		public void ServerConnected()
		{
		}
		/// <summary>
		/// A master-server connection is reported to the scene as ServerConnected. The
		/// ServerConnected callback above does nothing itself.
		/// </summary>
		public void ConnectedToMaster()
		{
			if (Scene != null) {
				Scene.ServerConnected ();
			}
		}
		public void ServerDisconnected()
		{
			if (Scene != null) {
				Scene.ServerDisconnected ();
			}
		}
		public void RoomJoined()
		{
			if (Scene != null) {
				Scene.RoomJoinSuccess ();
			}
		}
		public void RoomCreated()
		{
		}
		/// <summary>
		/// A failed random join falls back to creating a room. This uses the generated timestamp
		/// name unless a stored room name applies for the current game type.
		/// </summary>
		public void RandomRoomJoinFailed()
		{
			VLog.d(new string[]{"GameContrller","RandomRoomJoinFailed"});
			JoinGame(true);
		}
		public void RoomJoinFailed()
		{
			if (Scene != null) {
				Scene.RoomJoinFailure ();
			}	
		}
		public void PlayerPropertiesChanged(PhotonPlayer Player, ExitGames.Client.Photon.Hashtable Properties)
		{
		}
		public void RoomPropertiesChanged(ExitGames.Client.Photon.Hashtable Properties)
		{
		}
		public void PlayerConnected(PhotonPlayer Player)
		{
		}
		public void PlayerDisconnected(PhotonPlayer Player)
		{
		}
		
		/// <summary>
		/// The player data is saved before the scene is told, so the scene's handler can read it
		/// from PlayerConfig.
		/// </summary>
		public void OnLoginApiSuccess(PlayerDataModel PlayerData)
		{
			PlayerConfig.SavePlayerData (PlayerData);
			if (Scene != null) {
				Scene.LoginSuccessfully ();
			}
		}
		/// <summary>
		/// Builds a "Buddy" request with an empty table name and sends it through the addbuddy
		/// WebRPC overload below. When IsEnableEvent is true, it also broadcasts the same request
		/// as JSON to the room.
		/// </summary>
		public void AddBuddyResponce(string UserID,string BuddyID,string BuddyRequestMessage,string BuddyRequestAction,bool IsEnableEvent=false){
			RaiseEventOptions RaiseEventOptions = new RaiseEventOptions() { Receivers = ReceiverGroup.All };
			AddBuddyRequest RequestBuddyModel = new AddBuddyRequest();
			RequestBuddyModel.UserID=UserID;
			RequestBuddyModel.BuddyID=BuddyID;
			RequestBuddyModel.RequestType="Buddy";
			RequestBuddyModel.Message=BuddyRequestMessage;
			RequestBuddyModel.Action=BuddyRequestAction;
			RequestBuddyModel.TableName=string.Empty;
			AddBuddyResponce(RequestBuddyModel);
            if (IsEnableEvent){
				JsonWriter RequestWriter = new JsonWriter();
				string SendRequestParam = RequestWriter.Write(RequestBuddyModel);
				VLog.d(GetType ().Name.Colored (Colors.darkblue) + ":::::AddBuddyResponce::::::::::::PhotonEventCodes.ADD_BUDDY_ACCEPT_EVENT::::::::::".Colored (Colors.blue) + "\n" + SendRequestParam);
				// Event code 36 is sent reliably to every client in the room, including this one,
				// because the receiver group is All.
				PhotonNetwork.RaiseEvent(36, SendRequestParam, true, RaiseEventOptions);
			}
		}
		public void AddBuddyRequest(AddBuddyRequest AddBuddyModel)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserID", AddBuddyModel.UserID},
				{"BuddyID",AddBuddyModel.BuddyID},
				{"Message",AddBuddyModel.Message},
				{"RequestType",AddBuddyModel.RequestType},
				{"Action",AddBuddyModel.Action},
				{"TableName",AddBuddyModel.TableName},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::AddBuddyRequest::::::::::::WebRpcConstants.ADDBUDDY_REQUEST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("addbuddy",SentData);
		}
		public void GetBuddyMessageList(BuddyMessages BuddyMessage)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"fromUserId", BuddyMessage.fromUserId},
				{"toUserId",BuddyMessage.toUserId},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetBuddyMessageList::::::::::::WebRpcConstants.BUDDY_MESSAGE_LIST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("getmessagelistbetweenbuddys",SentData);
		}
		public void BlockRequest(AddBuddyRequest AddBuddyModel)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserID", AddBuddyModel.UserID},
				{"BuddyID",AddBuddyModel.BuddyID},
				{"Message",AddBuddyModel.Message},
				{"RequestType",AddBuddyModel.RequestType},
				{"Action",AddBuddyModel.Action},
				{"TableName",AddBuddyModel.TableName},
			};
			VLog.d(GetType ().Name.Colored (Colors.darkblue) + ":::::BlockRequest::::::::::::WebRpcConstants.BLOCK_REQUEST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("BlockUser", SentData);
		}
		/// <summary>
		/// Uses the same addbuddy call and payload shape as GetAddBuddyList and GetBlockBuddyList.
		/// Only the Action value passed in, and the target call for the block list, differ.
		/// </summary>
		public void GetAddBuddyNotificationList(string UserID,string Action)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserID", UserID},
				{"BuddyID",string.Empty},
				{"Message",string.Empty},
				{"RequestType",string.Empty},
				{"Action",Action},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetAddBuddyNotificationList::::::::::::WebRpcConstants.ADDBUDDY_REQUEST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("addbuddy",SentData);
		}
		/// <summary>
		/// Sends the user ID and action to buddycount. The parameterless overload below supplies
		/// "playerCount".
		/// </summary>
		public void GetNotificationCount(string UserID,string Action)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserId", UserID},
				{"Action",Action},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetNotificationCount::::::::::::WebRpcConstants.PLAYER_NOTIFICATION_ONLINE_COUNT::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
            PhotonInstance.WebRPC("buddycount", SentData);
		}
		public void AddBuddyResponce(AddBuddyRequest AddBuddyModel)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserID", AddBuddyModel.UserID},
				{"BuddyID",AddBuddyModel.BuddyID},
				{"Message",AddBuddyModel.Message},
				{"RequestType",AddBuddyModel.RequestType},
				{"Action",AddBuddyModel.Action},
				{"TableName",AddBuddyModel.TableName},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::AddBuddyResponce::::::::::::WebRpcConstants.ADDBUDDY_REQUEST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("addbuddy",SentData);
		}
		public void GetAddBuddyList(string UserID,string Action)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserID", UserID},
				{"BuddyID",string.Empty},
				{"Message",string.Empty},
				{"RequestType",string.Empty},
				{"Action",Action},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetAddBuddyList::::::::::::WebRpcConstants.ADDBUDDY_REQUEST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("addbuddy",SentData);
		}
	
		/// <summary>
		/// Sends only the stored user ID.
		/// </summary>
		public void getScratchCardList()
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> ();
			SentData.Add ("UserId", PlayerConfig.GetPlayerData ().UserID);
			PhotonInstance.WebRPC ("scratchcards", SentData);
		}
		/// <summary>
		/// Passes null rather than a dictionary as the data.
		/// </summary>
		public void GetDealerImageList()
		{
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetDealerImageList::::::::::::WebRpcConstants.GET_DEALER_LIST::::::::::");
			PhotonInstance.WebRPC ("dealerlist",null);
		}
		public void GetBlockBuddyList(string UserID,string Action)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserID", UserID},
				{"BuddyID",string.Empty},
				{"Message",string.Empty},
				{"RequestType",string.Empty},
				{"Action",Action},
			};
			VLog.d(GetType ().Name.Colored (Colors.darkblue) + ":::::GetBlockBuddyList::::::::::::WebRpcConstants.BLOCK_REQUEST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("BlockUser", SentData);
		}
		public void GetFBFriendList(string UserID)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserID", UserID},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetFBFriendList::::::::::::WebRpcConstants.FB_FRIEND_LIST::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("getfblist",SentData);
		}
		public void GetGiftDataList()
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> ();
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetGiftDataList::::::::::::WebRpcConstants.GetGiftDataList::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC ("getgiftlist", SentData);
		}

		/// <summary>
		/// Fills in the stored user ID and the fixed action "getNotificationList".
		/// </summary>
		public void GetNotificationList()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			GetAddBuddyNotificationList (PlayerModel.UserID, "getNotificationList");
		}
		public void GetNotificationCount()
		{
			PlayerDataModel PlayerModel = PlayerConfig.GetPlayerData();
			GetNotificationCount (PlayerModel.UserID, "playerCount");
		}
		/// <summary>
		/// The chip transfer always goes to the server. On a RENRADEX table the same payload is
		/// also broadcast as event 67, so every client in the room, including this one, receives
		/// it.
		/// </summary>
		public void TransferChips(string Sender_ID,string Receiver_ID,string Chips_Amount,string Action,bool IsRenraDexTable)
		{	
			Dictionary<string,string> SentData = new Dictionary<string, string> {
				{"FromUserId",Sender_ID},
				{"ToUserId",Receiver_ID},
				{"Coins",Chips_Amount},
				{"Action",Action},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::TransferChips::::::::::::WebRpcConstants.TRANSFER_CHIPS::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("buddygiftcoin",SentData);
			if (IsRenraDexTable) {
				JsonWriter RequestWriter = new JsonWriter();
				string SendRequestParam = RequestWriter.Write(SentData);
				RaiseEventOptions RaiseEventOptions = new RaiseEventOptions() { Receivers = ReceiverGroup.All };
				VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::TransferChips::::::::::::PhotonEventCodes.CHIPS_SEND_TO_FRIEND_EVENT::::::::::".Colored (Colors.blue) + "\n" + SendRequestParam);
				PhotonNetwork.RaiseEvent(67, SendRequestParam, true, RaiseEventOptions);
			}
		}
		/// <summary>
		/// Sends a dealerchange WebRPC and then broadcasts the dealer's image URL and coin amount
		/// as event 68 to all clients in the room.
		/// </summary>
		public void ChangeDealer(string User_Id,string Dealer_Id,string DealerURL,string Dealer_Amount)
		{
			CommonUserDataPojo Common = PlayerConfig.GetCommonData ();
			TableInfo[] rules = Common.tablerules;
			// The table Id always comes from the first cached table rule, whatever table the
			// player is at.
			Dictionary<string,string> SentData = new Dictionary<string, string> {
				{"UserId",User_Id},
				{"DealerId",Dealer_Id},
				{"TableId",rules[0].Id},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::ChangeDealer::::::::::::WebRpcConstants.CHANGE_DEALER::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("dealerchange",SentData);
			Dictionary<string,string> SentDealerData = new Dictionary<string, string> {
				{"UserId",User_Id},
				{"DealerUrl",DealerURL},
				{"DealerCoins",Dealer_Amount},
			};
			JsonWriter RequestWriter = new JsonWriter();
			string SendRequestParam = RequestWriter.Write(SentDealerData);
			RaiseEventOptions RaiseEventOptions = new RaiseEventOptions() { Receivers = ReceiverGroup.All };
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::ChangeDealer::::::::::::PhotonEventCodes.CHANDE_DEALER_EVENT::::::::::".Colored (Colors.blue) + "\n" + SendRequestParam);
			PhotonNetwork.RaiseEvent(68, SendRequestParam, true, RaiseEventOptions);
		}
		/// <summary>
		/// Only a room event is sent here, with no WebRPC. The dealer URL is empty and the tip
		/// amount goes under DealerCoins, the same keys as the ChangeDealer event.
		/// </summary>
		public void DealerTip(string UserID,string Tip_Amount)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> {
				{"UserId",UserID},
				{"DealerUrl",string.Empty},
				{"DealerCoins",Tip_Amount},
			};
			JsonWriter RequestWriter = new JsonWriter();
			string SendRequestParam = RequestWriter.Write(SentData);
			RaiseEventOptions RaiseEventOptions = new RaiseEventOptions() { Receivers = ReceiverGroup.All };
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::DealerTip::::::::::::PhotonEventCodes.DEALER_TIP_EVENT::::::::::".Colored (Colors.blue) + "\n" + SendRequestParam);
			PhotonNetwork.RaiseEvent(69, SendRequestParam, true, RaiseEventOptions);
		}
		/// <summary>
		/// Sends the buddy request fields to getbuddytableinfo.
		/// </summary>
		public void GetBuddyGameInfo(AddBuddyRequest BuddyModel)
		{
			Dictionary<string,string> SentData = new Dictionary<string, string> 
			{
				{"UserID", BuddyModel.UserID},
				{"BuddyID",BuddyModel.BuddyID},
				{"Message",BuddyModel.Message},
				{"RequestType",BuddyModel.RequestType},
				{"Action",BuddyModel.Action},
				{"TableName",BuddyModel.TableName},
			};
			VLog.d (GetType ().Name.Colored (Colors.darkblue) + ":::::GetBuddyGameInfo::::::::::::WebRpcConstants.BUDDY_GAME_INFO::::::::::".Colored (Colors.blue) + "\n" + MyDictionaryToJson (SentData));
			PhotonInstance.WebRPC("getbuddytableinfo",SentData);	
		}
		/// <summary>
		/// Sets the game mode from the buddy's table info, leaves any current room, then joins the
		/// buddy's named table once Photon is ready. The table values are also saved to
		/// PlayerPrefs.
		/// </summary>
		public void JoinBuddyGame(BuddyGameTableInfo TableList)
		{
			// The speed arrives as text. Only the exact string "True" selects FAST, and anything
			// else, including null, selects SLOW.
			if (TableList.GameSpeed == "True") {
				SetGameSpeedMode (GameSpeedMode.FAST);
			} else {
				SetGameSpeedMode (GameSpeedMode.SLOW);
			}
			// A lobby name not listed here leaves the previous game type unchanged.
			if (TableList.lobbyName == "quickplay_table") {
				SetGameType (GameType.QuickPlay_TABLE);
			} else if (TableList.lobbyName == "renradex_table") {
				SetGameType (GameType.RENRADEX_TABLE_NORMAL);
			} else if (TableList.lobbyName == "private_table") {
				SetGameType (GameType.PRIVATE_TABLE);
			} else if (TableList.lobbyName == "hukum_table11") { 
				SetGameType (GameType.HUKUM);
			}

			// A variation that is neither normal nor hukum leaves the previous private mode
			// unchanged.
			if (TableList.GameVariation == "normal_table12") {
				SetPrivateGamemode (PrivateGameMode.NORMAL);
			} else if (TableList.GameVariation == "hukum_table11") {
				SetPrivateGamemode (PrivateGameMode.HUKUM);
			}

			GameType TypeOfGame=GameController.Instance.TypeOfGame;
			PrivateGameMode GameMode=GameController.Instance.TypeOfPrivate;
			// The ready flag is cleared before the room is left, so the code below takes the
			// Connect2Server route unless the flag has been set again by then.
			if (PhotonNetwork.room != null) 
			{
				PhotonInstance.IsReadyToCreateRoom = false;
				PhotonUtils.SaveUserInPhoton();
				TeenPattiController.Instanse.ChangeToHiddenState();
				PhotonNetwork.LeaveRoom ();
				TeenPattiController.Instanse.hideAllSithereOnBuddyJoin ();
			}

			//To ensure that While Going from Buddy Game Time Play it gets stuck at table Please Loading
			if (Application.loadedLevelName == "TeenPattiGamePlay") {
				PhotonUtils.SaveUserInPhoton();
				TeenPattiController.Instanse.ChangeToHiddenState();
				TeenPattiController.Instanse.hideAllSithereOnBuddyJoin ();

				if (PhotonInstance.IsReadyToCreateRoom) {
					// Joins with table Id "0", a null table type and the buddy flag set.
					// JoinPrivateGame then chooses the table type from GameMode.
					JoinPrivateGame(TypeOfGame,TableList.TableName, TableList.BootAmt, TableList.MaxBet, TableList.PotLimit, "0", null, true,GameMode);
				} else {
					PhotonInstance.Connect2Server (() => {
						TeenPattiController.Instanse.Overlay.ShowProgress("Loading...");
						JoinPrivateGame(TypeOfGame,TableList.TableName, TableList.BootAmt, TableList.MaxBet, TableList.PotLimit, "0", null, true,GameMode);
					}, () => {
						TableController.Instance.GamePlayTableDesign();
					});
				}
			} else {
				// Outside the gameplay scene, the join is the same but there is no overlay and no
				// second callback.
				PhotonUtils.SaveUserInPhoton();
				if (PhotonInstance.IsReadyToCreateRoom) {
					JoinPrivateGame(TypeOfGame,TableList.TableName, TableList.BootAmt, TableList.MaxBet, TableList.PotLimit, "0", null, true,GameMode);
				} else {
					PhotonInstance.Connect2Server (() => {
						JoinPrivateGame(TypeOfGame,TableList.TableName, TableList.BootAmt, TableList.MaxBet, TableList.PotLimit, "0", null, true,GameMode);
					}, null);
				}
			}

			Debug.Log (string.Format("JoinPrivateGame:::TypeOfGame:::{0}::::TableName::::{1}::::BootAmt:::::::::{2}::::PotLimit::::",TypeOfGame,TableList.TableName,TableList.BootAmt,TableList.MaxBet,TableList.PotLimit));

			// TableName is stored as TableId, PotLimit as MaxPot, and MaxBet as MaxChal. The model
			// is then saved as JSON under the PlayerPrefs key "Playontabledata".
			TableModel model=new TableModel();
			model.TableId= TableList.TableName;
			model.BootAmount= TableList.BootAmt;
			model.MaxPot= TableList.PotLimit;
			model.MaxChal= TableList.MaxBet;
			//Save Data
			JsonWriter Writer = new JsonWriter();
			string SendRequestParam = Writer.Write(model);
			PlayerPrefs.SetString("Playontabledata", SendRequestParam);

		}
#region Utitlity_Method
		/// <summary>
		/// Serialises any object with JsonFx. Most methods use this only for log lines, while the
		/// event-raising methods build their event payloads with their own JsonWriter.
		/// </summary>
		string MyDictionaryToJson(object SentData)
		{
			JsonWriter Writer = new JsonWriter();
			string Json = Writer.Write(SentData);
			return Json;
		}
		/// <summary>
		/// Masks the Password and SessionKey values in a copy of the dictionary, so the payload
		/// that is actually sent keeps its real values. Keys that are absent are left out, not
		/// added.
		/// </summary>
		string MyDictionaryToSafeJson(Dictionary<string,string> SentData)
		{
			Dictionary<string,string> LogData = new Dictionary<string, string> (SentData);
			if (LogData.ContainsKey ("Password")) {
				LogData ["Password"] = "****";
			}
			if (LogData.ContainsKey ("SessionKey")) {
				LogData ["SessionKey"] = "****";
			}
			return MyDictionaryToJson (LogData);
		}
#endregion
	}
}
