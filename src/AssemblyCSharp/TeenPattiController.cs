/*
 * Runs the client side of a multiplayer Teen Patti table as a state machine whose current state
 * (hidden, per-seat turns, show, side show, hammer, winner and others) is switched by server
 * events and by RPCs. Local UI actions arrive as notifications registered in OnEnable. They leave
 * either as PhotonView RPCs broadcast to every client, which then animate the move through the
 * current state, or as raised events carrying JSON that report the move to the server.
 * OnPhotonEvent decodes server events, writes the shared TeenPattiGame model and PlayerContainer
 * seating, and then changes state; most events are dropped until a player-start event has arrived
 * and while the app is backgrounded. Start attaches to PhotonManager and joins a room, and the
 * connection callbacks at the end carry that join or a table switch forward.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using JsonData;
using JsonFx.Json;
using model;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ExitGames.Client.Photon;

namespace AssemblyCSharp
{
	/// <summary>
	/// ChangeState and CurrentState come from StateMachine; the IPhotonCallbacks members near the
	/// end are the connection hooks this controller exposes to PhotonManager.
	/// </summary>
	public class TeenPattiController : StateMachine, IPhotonCallbacks
	{
		/// <summary>
		/// Reassigned in every OnEnable, so it points at the most recently enabled controller.
		/// </summary>
		public static TeenPattiController Instanse;

		public LoginOverlay Overlay;
		public Button StandUpButton;
		public GameObject StandUpButtonProgress;
		/// <summary>
		/// When set, Start neither attaches to PhotonManager nor calls StartGame, so PhotonInstance
		/// stays null and any join path that uses it would fail.
		/// </summary>
		public bool TEST;
		public TableController TableController;
		//No.0 playercontroller, which is me
		public MyPlayerController PlayerController0;
		//No.1-6 playercontroller, which is others
		public PlayerController PlayerController1;
		public PlayerController PlayerController2;
		public PlayerController PlayerController3;
		public PlayerController PlayerController4;
		public PlayerController PlayerController5;
		public PlayerController PlayerController6;
		/// <summary>
		/// Filled in Awake in seat order 0 to 6, so a controller's index in this list is its local
		/// seat; PlayerContainer is built from this order.
		/// </summary>
		public List<PlayerController> AvailablePlayers;
		/// <summary>
		/// Maps server-side global positions to the seven local seats; its offset is rebuilt from
		/// the NORMAL_PLAYER_START payload.
		/// </summary>
		public PlayerContainer PlayerContainer;
		/// <summary>
		/// Created fresh in Awake; holds the turn position, table limits, winner, dealer and
		/// side-show or hammer positions that the RPCs and states share.
		/// </summary>
		public TeenPattiGame Game;
		public Transform giftParent;
		[HideInInspector]
		public GameType GameType;
		[HideInInspector]
		public bool BotsReady;
		/// <summary>
		/// Set in Start only when TEST is off; every join method dereferences it.
		/// </summary>
		private PhotonManager PhotonInstance;
		/// <summary>
		/// Gate for OnPhotonEvent: stays false until the first NORMAL_PLAYER_START or
		/// GUEST_PLAYER_START_NEW, and nothing in this class sets it back to false.
		/// </summary>
		private bool RPCEnabled;
		/// <summary>
		/// Set when the app pauses. While true, OnPhotonEvent discards every gated event except
		/// FOREGROUND_PLAYER. Resuming the app does not clear it; only an event that passes the
		/// background check does.
		/// </summary>
		private bool InBackground;

		/// <summary>
		/// Raised by the stand-up button click; SendStand_UpEvent acts only while it is set and
		/// clears it once the event is sent.
		/// </summary>
		private bool IsClickOnStandup;

		public EventMessagePopup EventMessagePopup;
		public Text TestEventText;
		public const string RESET_ANIMATORS = "RESET_ANIMATORS";

		/// <summary>
		/// Set when cards are dealt; the next UpdatePlayerData call consumes it and skips its score
		/// update, so exactly one profile refresh after each deal is ignored.
		/// </summary>
		public bool IsDeductBootAmount;

		[HideInInspector]
		public Dictionary<int, PlayerDataModel> Bots = new Dictionary<int, PlayerDataModel>();

		/// <summary>
		/// True until the first countdown starts; once false, later timer events stop coGameTimer
		/// before anything else happens.
		/// </summary>
		public bool GameInitiateTimer = true;

		/// <summary>
		/// One-shot guard for SendSitHereEvent; the in-switch TABLE_RULES handler re-arms it.
		/// </summary>
		public bool canSitPlayer = true;
		/// <summary>
		/// One-shot guard for WaitForStandUp; re-armed by SendSitHereEvent and by
		/// GUEST_PLAYER_START_NEW.
		/// </summary>
		public bool canStandupPlayer = true;

		/// <summary>
		/// Set true by GAME_START_TIMER and false by every PlayChaal RPC, including ones that are
		/// then ignored.
		/// </summary>
		public static bool IsPlayerFirstTurn = true;

		/// <summary>
		/// Each observer and the Photon event hook added here is removed again in OnDisable; the
		/// pairs must match, or a disabled controller keeps reacting to notifications and events.
		/// </summary>
		void OnEnable()
		{
			Instanse = this;
			this.AddObserver(ExitLobby, "MenuPopup.Exit_Lobby");
			this.AddObserver(JoinBuddyTable, "MenuPopup.join_Buddy_Table");
			this.AddObserver(WinnerDeclaredEvent, "CardCompareState:WinnerDeclatedEvent");
			this.AddObserver(CardSeeEvent, "PlayerController.CardSee");
			this.AddObserver(SendMessageButoonClick, ChatPopup.SEND_MESSAGE);

			this.AddObserver(SwitchTable, "MenuPopup.Switch_Table");
			this.AddObserver(UpdateUserprofileData, "UpdateUserData");
			this.AddObserver(SendActionMessage, MyTurn.SEND_ACTION_MESSAGE);
			this.AddObserver(ShowNotification, "received_notification");
			// OnPhotonEvent receives every raised event while the controller is enabled, including
			// events this client raised with ReceiverGroup.All.
			PhotonNetwork.OnEventCall += OnPhotonEvent;

			// Clears the table's timeout counter each time the controller is enabled.
			TableController.TimeOutCount = 0;

		}

		void OnDisable()
		{


			this.RemoveObserver(ExitLobby, "MenuPopup.Exit_Lobby");
			this.RemoveObserver(JoinBuddyTable, "MenuPopup.join_Buddy_Table");
			this.RemoveObserver(WinnerDeclaredEvent, "CardCompareState:WinnerDeclatedEvent");
			this.RemoveObserver(CardSeeEvent, "PlayerController.CardSee");
			this.RemoveObserver(SendMessageButoonClick, ChatPopup.SEND_MESSAGE);
			this.RemoveObserver(SwitchTable, "MenuPopup.Switch_Table");
			this.RemoveObserver(UpdateUserprofileData, "UpdateUserData");
			this.RemoveObserver(SendActionMessage, MyTurn.SEND_ACTION_MESSAGE);
			this.RemoveObserver(ShowNotification, "received_notification");

			PhotonNetwork.OnEventCall -= OnPhotonEvent;
		}

		/// <summary>
		/// Runs before OnEnable and Start, so Game, GameType and PlayerContainer exist before any
		/// observer or Photon event can reach them.
		/// </summary>
		void Awake()
		{
			Game = new TeenPattiGame();
			StandUpButton.enabled = true;
			// Without a GameController the game type stays at its default value.
			if (GameController.Instance != null)
			{
				GameType = GameController.Instance.TypeOfGame;
			}
			AvailablePlayers = new List<PlayerController>();
			AvailablePlayers.Add(PlayerController0);
			AvailablePlayers.Add(PlayerController1);
			AvailablePlayers.Add(PlayerController2);
			AvailablePlayers.Add(PlayerController3);
			AvailablePlayers.Add(PlayerController4);
			AvailablePlayers.Add(PlayerController5);
			AvailablePlayers.Add(PlayerController6);
			PlayerContainer = new PlayerContainer(AvailablePlayers);
		}

		/// <summary>
		/// Waits one frame and then either sends the stand-up once or hides the spinner. For two
		/// quick taps, the first clears canStandupPlayer and sends, and the second only hides
		/// StandUpButtonProgress.
		/// </summary>
		public IEnumerator WaitForStandUp()
		{
			yield return null;
			if (canStandupPlayer)
			{
				canStandupPlayer = false;
				SendStand_UpEvent();
			}
			else {
				StandUpButtonProgress.SetActive(false);
			}
		}
		void Start()
		{
			// Overrides any inspector value with the child named GiftParent; PlayerSendGifts takes
			// gift images from its children by index.
			giftParent = transform.Find("GiftParent");
			IsClickedOnSwitchTable = false;
			// The click sets IsClickOnStandup before the coroutine runs, because SendStand_UpEvent
			// does nothing unless that flag is set.
			StandUpButton.onClick.AddListener(() =>
			{
				IsClickOnStandup = true;
				StandUpButtonProgress.SetActive(true);
				StartCoroutine(WaitForStandUp());
			}
			);
			TableController.ButtonDealerChange.onClick.AddListener(ChangeGameDealer);
			TableController.ButtonDealerTip.onClick.AddListener(DealerTip);
			// The test branch is empty, so nothing is joined and PhotonInstance stays unset.
			if (TEST)
			{
			}
			else {
				PhotonInstance = PhotonManager.Instance;
                // Attach comes before StartGame so this controller's callback methods are
                // registered with the manager before the join it starts.
                PhotonInstance.Attach(this);

                StartGame();
			}
		}

		/// <summary>
		/// Counts thirty one-second ticks; after the 26th second it marks the app as backgrounded
		/// and sends that status, and after the 30th it sends the return to foreground.
		/// InBackground itself stays true afterwards.
		/// </summary>
		public IEnumerator TestRoutine()
		{
			for (int i = 0; i < 30; i++)
			{
				yield return new WaitForSeconds(1);
				if (i == 25)
				{
					InBackground = true;
					SendBackgroundEvent(true);
				}
			}
			SendBackgroundEvent(false);
		}

		/// <summary>
		/// On pause, RaiseEvent only queues the status, so SendOutgoingCommands pushes it out at
		/// once rather than on a later network tick.
		/// </summary>
		void OnApplicationPause(bool IsPause)
		{
			if (IsPause)
			{
				InBackground = true;
				SendBackgroundEvent(true);
				PhotonNetwork.networkingPeer.SendOutgoingCommands();
			}
			else {
				// Resume only reports the status; InBackground is cleared later, when an event
				// passes the background check in OnPhotonEvent.
				SendBackgroundEvent(false);
			}
		}

		/// <summary>
		/// Public entry point: stores the user in Photon, then asks for a random room of the
		/// current type.
		/// </summary>
		public void JoinGame()
		{
			PhotonUtils.SaveUserInPhoton();
			JoinGame(false);
		}

		/// <summary>
		/// Chooses the room type and limits from GameController's game type and the table rules in
		/// the common data. Quick play reads rule 0; the three no-limit tiers read rule 3's
		/// BotVariation 0, 1 and 2. Joker, Muflis, AK47 and Hukum set only the room type and leave
		/// the limits empty, and any other type leaves even the room type empty. With CreateRoom it
		/// makes a new room; otherwise it joins a random one. When PhotonInstance is not connected
		/// nothing is sent.
		/// </summary>
		private void JoinGame(bool CreateRoom)
		{
			string RoomType = string.Empty;
			string BootAmount = string.Empty;
			string MaxPot = string.Empty;
			string MaxBlind = string.Empty;
			string MaxBet = string.Empty;

			JsonUtils.CommonUserDataPojo commonUserDataPojo = PlayerConfig.GetCommonData();
			JsonUtils.TableInfo[] tablerules = commonUserDataPojo.tablerules;

			GameType type = GameController.Instance.TypeOfGame;
			if (type == GameType.QuickPlay_TABLE)
			{
				RoomType = "quickplay_table";

				// Needs at least one table rule; the no-limit branches need a fourth rule with
				// three bot variations, or the index throws.
				BootAmount = tablerules[0].BootAmount.ToString();
				MaxPot = tablerules[0].MaxPot.ToString();
				MaxBlind = tablerules[0].MaxBlind.ToString();
				MaxBet = tablerules[0].MaxChaal.ToString();
			}
			else if (type == GameType.NOLIMIT5000)
			{
				RoomType = "no_limit_table";

				BootAmount = tablerules[3].BotVariation[0].BootAmount.ToString();
				MaxPot = tablerules[3].BotVariation[0].MaxPot.ToString();
				MaxBlind = tablerules[3].BotVariation[0].MaxBlind.ToString();
				MaxBet = tablerules[3].BotVariation[0].MaxChal.ToString();
			}
			else if (type == GameType.NOLIMIT50000)
			{
				RoomType = "no_limit_table";

				BootAmount = tablerules[3].BotVariation[1].BootAmount.ToString();
				MaxPot = tablerules[3].BotVariation[1].MaxPot.ToString();
				MaxBlind = tablerules[3].BotVariation[1].MaxBlind.ToString();
				MaxBet = tablerules[3].BotVariation[1].MaxChal.ToString();
			}
			else if (type == GameType.NOLIMIT500000)
			{
				RoomType = "no_limit_table";

				BootAmount = tablerules[3].BotVariation[2].BootAmount.ToString();
				MaxPot = tablerules[3].BotVariation[2].MaxPot.ToString();
				MaxBlind = tablerules[3].BotVariation[2].MaxBlind.ToString();
				MaxBet = tablerules[3].BotVariation[2].MaxChal.ToString();
			}
			else if (type == GameType.JOKER_TABLE)
			{
				RoomType = "joker_table10";
			}
			else if (type == GameType.MUFLIS_TABLE)
			{
				RoomType = "muflis_table10";
			}
			else if (type == GameType.AK47_TABLE)
			{
				RoomType = "ak47_table10";
			}
			else if (type == GameType.HUKUM)
			{
				RoomType = "hukum_table11";
			}
			Debug.Log(string.Format("Join Game Info#######" + " Room Name::{0} ###### BetValue:::{1} ##### MexBet:::{2} ##### MaxPotValue::::{3} #### TableType:::{4}", string.Empty, BootAmount, MaxBet, MaxPot, string.Empty));
			// Saved before the connection check, so the chosen table data is stored even when no
			// join follows.
			GameController.Instance.SaveTableData(RoomType, BootAmount, MaxBlind, MaxBet, MaxPot);
			if (CreateRoom)
			{
				if (PhotonInstance.IsConnected())
				{
					string userid = PlayerConfig.GetPlayerData().UserID;
					// Room name is the user id, an underscore, then an 18-digit local timestamp
					// down to ten-thousandths of a second, which keeps names from one user apart.
					string key = userid + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
					PhotonInstance.CreateAndJoinGame(RoomType, key, BootAmount, MaxPot, MaxBlind, MaxBet, string.Empty, null, GameSpeedMode.NONE);
				}
			}
			else
			{
				if (PhotonInstance.IsConnected())
				{
					// If no room matches, RandomRoomJoinFailed calls back with CreateRoom true, so
					// the same type is then created.
					PhotonInstance.JoinRandomGame(RoomType);
				}
			}
		}

		/// <summary>
		/// Hides the sit-here panel on all seven seats, including the local seat 0.
		/// </summary>
		public void hideAllSithereOnBuddyJoin()
		{
			foreach (var item in AvailablePlayers)
			{
				item.HideSitHerePanel();
				print("site_here_called:::::::::");
			}
		}

		/// <summary>
		/// Always creates a new room instead of joining one; limits come from the buddy table info,
		/// and only for quick play. Other types send an empty room type and empty limits.
		/// </summary>
		private void JoinBuddyGame(JsonUtils.BuddyGameTableInfo TableInfo)
		{
			string RoomType = string.Empty;
			string BootAmount = string.Empty;
			string MaxPot = string.Empty;
			string MaxBlind = string.Empty;
			string MaxBet = string.Empty;
			GameType type = GameController.Instance.TypeOfGame;
			if (type == GameType.QuickPlay_TABLE)
			{
				RoomType = "quickplay_table";

				BootAmount = TableInfo.BootAmt.ToString();
				MaxPot = TableInfo.PotLimit.ToString();
				MaxBlind = TableInfo.MaxBlind.ToString();
				MaxBet = TableInfo.MaxBet.ToString();
			}
			if (PhotonInstance.IsConnected())
			{
				string userid = PlayerConfig.GetPlayerData().UserID;
				string key = userid + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
				PhotonInstance.CreateAndJoinGame(RoomType, key, BootAmount, MaxPot, MaxBlind, MaxBet, string.Empty, null, GameSpeedMode.NONE);
			}
		}

		/// <summary>
		/// Called from RoomJoined, so joining a room puts the controller in the hidden state to
		/// wait for the server's player-start event.
		/// </summary>
		public void StartTeenPatti()
		{
			ChangeState<HiddenState>();
		}
		/// <summary>
		/// Returns the state object itself so a caller can configure it after the switch.
		/// </summary>
		public State ChangeToHiddenState()
		{
			ChangeState<HiddenState>();
			return CurrentState;
		}
		/// <summary>
		/// Clears bot data, hides the table and joins a random room, except for private tables,
		/// Hukum when already inside a room, and RENRADEX normal tables.
		/// </summary>
		private void StartGame()
		{
			Bots.Clear();
			BotsReady = false;
			ChangeState<HiddenState>();
			if (GameType != GameType.PRIVATE_TABLE && !(GameType == GameType.HUKUM && PhotonNetwork.room != null) && GameType != GameType.RENRADEX_TABLE_NORMAL)
			{
				JoinGame();
			}
		}

		/// <summary>
		/// Every client, including this one, runs StartTeenPattiRpc.
		/// </summary>
		public void StartGameMaster()
		{
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("StartTeenPattiRpc", PhotonTargets.All);
		}

		public void ShowWinner(int GlobalPosition)
		{
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("ShowWinnerRpc", PhotonTargets.All, GlobalPosition);
		}

		/// <summary>
		/// Reports the seen cards to the server and then tells every client, by this player's
		/// global position, to run PlayerCardSee.
		/// </summary>
		void CardSeeEvent(object sender, object args)
		{
			string userid = PlayerConfig.GetPlayerData().UserID;
			//Sending Card See Event
			SendCardSeenEvent(userid);
			// Local seat 0 is always this client's own seat; receivers index by global position,
			// so it is converted before sending.
			PlayerController controller = PlayerContainer.GetPlayerUsingLocal(0);
			int PlayerPosition = PlayerContainer.GetPosUsingPlayer(controller);
			//Sending Data to every Player
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("PlayerCardSee", PhotonTargets.All, PlayerPosition);
		}

		/// <summary>
		/// Position is already a global position, so it is passed through unchanged.
		/// </summary>
		public void BotCardSeeEvent(int Position)
		{
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("PlayerCardSee", PhotonTargets.All, Position);
		}

		private void WinnerDeclaredEvent(object sender, object args)
		{
			// The notification argument must be a boxed int; anything else throws here.
			int GlobalPosition = (int)args;
			//Sending Data to every Player
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("ShowWinnerRpc", PhotonTargets.All, GlobalPosition);
		}

		/// <summary>
		/// Leaves the Photon room before loading the lobby scene. Disconnects, kicks and a low
		/// score all exit through here.
		/// </summary>
		public void ExitLobby(object sender, object args)
		{
			PhotonNetwork.LeaveRoom();
			SceneManager.LoadScene("choose_scene");
		}

		/// <summary>
		/// The argument must be the message string. Each client rotates its seats differently, so
		/// the global position is sent and PlayerMessage converts it back to a local seat on every
		/// receiver.
		/// </summary>
		void SendMessageButoonClick(object sender, object args)
		{
			//Getting Data from UI
			string key = (string)args;

			int userid = PhotonNetwork.player.ID;
			//Sending Data to every Player
			PlayerController controller = PlayerContainer.GetPlayerUsingLocal(0);
			int PlayerPosition = PlayerContainer.GetPosUsingPlayer(controller);
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("PlayerMessage", PhotonTargets.All, PlayerPosition, key);
		}

		/// <summary>
		/// Same path as chat, but PlayerActionMessage looks the player up by global position and
		/// animates over that seat.
		/// </summary>
		void SendActionMessage(object sender, object args)
		{
			//Getting Data from UI
			string key = (string)args;

			int userid = PhotonNetwork.player.ID;
			//Sending Data to every Player
			PlayerController controller = PlayerContainer.GetPlayerUsingLocal(0);
			int PlayerPosition = PlayerContainer.GetPosUsingPlayer(controller);
			PhotonView photonView = PhotonView.Get(this);
			Debug.Log("##########this.PostNotification(PlayerActionMessage*************Time Out********);################");
			photonView.RPC("PlayerActionMessage", PhotonTargets.All, PlayerPosition, key);
		}

		/// <summary>
		/// Only redraws the table design; no room change happens here.
		/// </summary>
		public void JoinBuddyTable(object sender, object args)
		{
			TableController.Instance.GamePlayTableDesign();
		}
		/// <summary>
		/// True while a table switch is in progress; ConnectedToMaster then joins
		/// GameSwitchTableInfo instead of a random room. Start and a failed switch clear it.
		/// </summary>
		public static bool IsClickedOnSwitchTable;


		/// <summary>
		/// The table most recently chosen by SwitchTable(); ConnectedToMaster reads it during a
		/// switch.
		/// </summary>
		public JsonUtils.SwitchTableGameInfo GameSwitchTableInfo;
		/// <summary>
		/// Sets the switch flag and leaves the room first, then picks the next table synchronously.
		/// GameSwitchTableInfo and the game settings are therefore in place before the later
		/// ConnectedToMaster callback reads them.
		/// </summary>
		void SwitchTable(object sender, object args)
		{
			IsClickedOnSwitchTable = true;
			if (PhotonNetwork.room != null)
			{
				PhotonNetwork.LeaveRoom();
			}
			PhotonUtils.SaveUserInPhoton();

			ChangeState<HiddenState>();
			// The cast relies on ChangeState having already made HiddenState the current state.
			var CurrentState = (HiddenState)this.CurrentState;
			CurrentState.SetWaitMessage("Searching table...");
			TableController.ShowNextGameMessage();
			SwitchTable();

			TableController.Instance.GamePlayTableDesign();

		}
		/// <summary>
		/// Consumes one entry from the saved switch-table list per call. It needs more than one
		/// entry, takes the first whose TableId differs from the current table, saves the list
		/// without it, and applies its game, chaal and user types. For saved tables A (current), B
		/// and C it picks B and saves A and C. A list with a single entry counts as no table found.
		/// </summary>
		public void SwitchTable()
		{
			Debug.Log("SwitchTable()#######################################################");
			List<JsonUtils.SwitchTableGameInfo> TableInfoList = new List<JsonUtils.SwitchTableGameInfo>();
			string data = PlayerConfig.GetSwitchTableData();
			if (!string.IsNullOrEmpty(data))
			{
				JsonReader reader = new JsonReader();
				TableInfoList = reader.Read<List<JsonUtils.SwitchTableGameInfo>>(data);

				// With entries A and B a table is picked; with only B the "No Table Found!" branch
				// runs even though B differs from the current table.
				if (TableInfoList.Count() > 1)
				{
					Overlay.ShowProgress("Loading...");
					// FirstOrDefault yields null when every entry has the current TableId; then
					// nothing is removed, and GameSwitchTableInfo keeps its previous value.
					JsonUtils.SwitchTableGameInfo TableInfo = TableInfoList.Where(x => x.TableId != GameController.Instance.Id).FirstOrDefault();
					/*Removing Sent Record*/
					TableInfoList.Remove(TableInfo);
					JsonWriter writer = new JsonWriter();
					data = writer.Write(TableInfoList);
					/*Saving Value in List*/
					PlayerConfig.SaveSwitchTableData(data);



					if (TableInfo != null)
					{
						GameSwitchTableInfo = TableInfo;
						GameController.Instance.SetGameType(TableInfo.GameType);
						GameController.Instance.SetChaalType(TableInfo.ChaalType);
						GameController.Instance.SetUserType(TableInfo.UserType);


					}

				}
				else
				{
					// Clearing the flag stops ConnectedToMaster from joining a switched table when
					// none was found.
					IsClickedOnSwitchTable = false;
					TableController.ShowNextGameMessage();
					TableController.SetWaitMessage("No Table Found!");
				}
			}
			else
			{
				IsClickedOnSwitchTable = false;
				TableController.ShowNextGameMessage();
				TableController.SetWaitMessage("No Table Found!");
			}
		}


		#region Emoji Events
		/// <summary>
		/// The notification argument must be a string; it is shown as the table's wait message.
		/// </summary>
		private void ShowNotification(object sender, object args)
		{
			string status = (string)args;
			TableController.ShowNextGameMessage();
			TableController.SetWaitMessage(status);
		}

		/*Update Profile Data When Profile Popup Close*/
		void UpdateUserprofileData(object sender, object args)
		{
			// Copies points and hammers into the player model without calling SavePlayerData,
			// unlike the chip and dealer handlers, and then updates the local seat's score and
			// hammer display.
			JsonUtils.GetScorePojo GetScoreData = (JsonUtils.GetScorePojo)args;
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
			PlayerData.Score = GetScoreData.Points;
			PlayerData.Hammer = GetScoreData.Hammer;

			PlayerController controllerData = PlayerContainer.GetMePlayer();
			controllerData.SetScore(Convert.ToDecimal(GetScoreData.Points));
			controllerData.SetHammers(Convert.ToInt64(GetScoreData.Hammer));

		}

		/// <summary>
		/// The gift JSON goes to every client unchanged; PlayerSendGifts parses it on arrival.
		/// </summary>
		public void PlayerSendGift(string data)
		{
			print(data.Colored( Colors.red));
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("PlayerSendGifts", PhotonTargets.All, data);
		}

		#endregion
		/// <summary>
		/// A zero or negative value sends nothing and posts MyTurn.ChallLimitCross. Otherwise the
		/// decimal travels as text and receivers parse it back with Convert.ToDecimal; 200 is sent
		/// as "200".
		/// </summary>
		public void PlayChaalOnPlayers(decimal ChaalValue, int ChaalType)
		{
			if (ChaalValue <= 0)
			{
				//ChallLimitCross
				this.PostNotification("MyTurn.ChallLimitCross");
				return;
			}
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("PlayChaal", PhotonTargets.All, ChaalValue.ToString(), ChaalType);
		}

		/// <summary>
		/// Starts the sprite download and polls every frame until the sprite is set, so the gift
		/// stays hidden and the coroutine keeps waiting if the load never sets it. It then tweens
		/// from sender to receiver for half a second, copies the sprite onto the receiver's badge
		/// and hides the flying image.
		/// </summary>
		IEnumerator animationsGift(Transform gift, Vector3 startPos, Vector3 endPos, PlayerController p, string url)
		{
			gift.GetComponent<Image>().sprite = null;
			StartCoroutine(CommonUtils.SetImageFromURL(url, gift.GetComponent<Image>(), false));
			while (gift.GetComponent<Image>().sprite == null)
			{
				yield return null;
			}
			gift.gameObject.SetActive(true);
			gift.transform.position = startPos;
			gift.DOMove(endPos, 0.5f);
			yield return new WaitForSeconds(0.5f);
			p.reciverGiftPos.GetComponent<Image>().sprite = gift.GetComponent<Image>().sprite;
			gift.gameObject.SetActive(false);
		}
		/// <summary>
		/// From and to positions are global, so every client resolves the same seats.
		/// </summary>
		public void ShowPlayer(decimal ChaalValue, int ChaalType, int FromPosition, int ToPosition)
		{
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("ShowPlayerRpc", PhotonTargets.All, ChaalValue.ToString(), ChaalType, FromPosition, ToPosition);
		}
		public void SideShowPlayer(decimal ChaalValue, int ChaalType, int FromPosition, int ToPosition)
		{
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("SideShowPlayerRpc", PhotonTargets.All, ChaalValue.ToString(), ChaalType, FromPosition, ToPosition);
		}
		/// <summary>
		/// Carries no data; each client applies the accept to its own SideShowState.
		/// </summary>
		public void AcceptSideShow()
		{
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("SideShowAcceptRpc", PhotonTargets.All);
		}
		public void HammerPlayer(decimal ChaalValue, int ChaalType, int FromPosition, int ToPosition)
		{
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("HammerPlayerRpc", PhotonTargets.All, ChaalValue.ToString(), ChaalType, FromPosition, ToPosition);
		}
		public void HammerWinner(int WinnerPosition)
		{
			PhotonView photonView = PhotonView.Get(this);
			photonView.RPC("HammerWinnerRpc", PhotonTargets.All, WinnerPosition);
		}
		/// <summary>
		/// The flag goes through to SideShowState.SideShowRejected on every client.
		/// </summary>
		public void RejectSideShow(bool IsDeclineByUser = false)
		{
			PhotonView photonView = PhotonView.Get(this);
			Debug.Log("PhotonView.RPC(SideShowRejectRpc, PhotonTargets.All, IsDeclineByUser)::::::" + IsDeclineByUser);
			photonView.RPC("SideShowRejectRpc", PhotonTargets.All, IsDeclineByUser);
		}
		/// <summary>
		/// Converts the Photon actor id to a global position. Hidden state ignores it; any other
		/// state is cast to BaseGameState.
		/// </summary>
		public void PlayerLeft(int PhotonPlayerID)
		{
			int GlobalPosition = PlayerContainer.GetPosUsingID(PhotonPlayerID);
			var State = this.CurrentState;
			if (!(State is HiddenState))
			{
				((BaseGameState)State).PlayerLeft(GlobalPosition);
			}
		}
		/// <summary>
		/// Despite the parameter name, callers pass a global seat position, which is forwarded
		/// unchanged.
		/// </summary>
		public void BotPlayerLeft(int PhotonPlayerID)
		{
			int GlobalPosition = PhotonPlayerID;
			var State = this.CurrentState;
			if (!(State is HiddenState))
			{
				((BaseGameState)State).BotPlayerLeft(GlobalPosition);
			}
		}

		#region Events

		[PunRPC]
		public void PlayerCardSee(int PlayerPosition)
		{
			SoundManager.instance.StartAudioSeenByOtherSound();
			var Player = PlayerContainer.Get(PlayerPosition);
			if (Player.PlayerData.UserID != PlayerConfig.GetPlayerData().UserID)
			{
				Player.ShowCardsSeenObject();
				Player.ChaalType = (int)PlayerChaalType.seen;
				return;
			}
			Player.ChaalType = (int)PlayerChaalType.seen;

			if (GameType == GameType.JOKER_TABLE)
				Player.SeeCardJoker();
			else
				Player.SeeCard();
			if (Player.PlayerData.UserID != PlayerConfig.GetPlayerData().UserID)
			{
				return;
			}
			var State = this.CurrentState;
			if (State is MyTurn)
			{
				((MyTurn)State).SeeCard();
			}
			else { ((TurnBaseState)State).SeeCard(Player); }
		}

		[PunRPC]
		public void PlayerSendGifts(string data)
		{
			var senddata = JsonUtility.FromJson<JsonUtils.SendGiftItem>(data);
			var p = PlayerContainer.GetAllPlayers();
			var sendplayer = p.Where(x => x.PlayerData.UserID == senddata.SenderId).ToList();
			Vector3 startPos = sendplayer[0].sendGiftPos.position;
			for (int i = 0; i < senddata.recieverId.Count; i++)
			{
				var list = p.Where(x => x.PlayerData.UserID == senddata.recieverId[i]).ToList();
				Vector3 endPos = list[0].reciverGiftPos.position;
				Transform gift = giftParent.GetChild(i);
				if (!string.IsNullOrEmpty(senddata.Url))
				{
					StartCoroutine(animationsGift(gift, startPos, endPos, list[0], senddata.Url));
				}
			}
		}

		[PunRPC]
		public void PlayChaal(string data, int TurnType)
		{
			IsPlayerFirstTurn = false;
			if (Game.GetPlayerTurnPosition() == -1) {
				return;
			}
			var State = this.CurrentState;
			if (State is HiddenState || State is NextGameWaitState)
			{
				return;
			}
			int nowTurnPosition = Game.GetPlayerTurnPosition();
			PlayerController controller = PlayerContainer.Get(nowTurnPosition);
			var isBot = controller.IsBot;
			var userID = controller.PlayerData.UserID;
			model.ChaalType chaalType = model.ChaalType.BLIND;
			switch (TurnType)
			{
				case 0:
					chaalType = model.ChaalType.BLIND;
					break;
				case 1:
					chaalType = model.ChaalType.SEEN;
					break;
			}
			decimal ChaalValue = Convert.ToDecimal(data);
			var CurrentState = this.CurrentState;
			if (CurrentState is MyTurn)
			{
				// In MyTurn the turn belongs to this client, so its callback always reports the
				// chaal to the server.
				StartCoroutine(((MyTurn)CurrentState).PlayChaal(ChaalValue, TurnType, delegate
				{
					VLog.d(new string[] { StringLoggingExtensions.Colored("SendChaalEvent MEPLAYER", Colors.red), data });
					SendChaalEvent(chaalType, userID, ChaalValue);
				}));
			}
			else if (CurrentState is TurnBaseState)
			{
				// In another seat's turn only the client whose user owns the turn reports, so each
				// chaal reaches the server once; any state that is neither MyTurn nor a
				// TurnBaseState does nothing.
				StartCoroutine(((TurnBaseState)CurrentState).PlayChaal(ChaalValue, TurnType, delegate
				{
					VLog.d(new string[] { StringLoggingExtensions.Colored("SendChaalEvent OTHERPLAYER", Colors.red), data });
					if (userID == PlayerContainer.GetMePlayer().PlayerData.UserID)
					{
						SendChaalEvent(chaalType, userID, ChaalValue);
					}
				}));
			}
		}

		[PunRPC]
		public void ShowWinnerRpc(int PlayerPosition)
		{
			// Stored before the switch so the position is in place when WinnerState takes over.
			Game.WinnerPosition = PlayerPosition;

			ChangeState<WinnerState>();
		}

		[PunRPC]
		public void PlayerMessage(int PlayerPosition, string Messsage)
		{
			// The sender sent a global position; each receiver maps it to its own local seat
			// before showing the bubble.
			int LocalPosition = PlayerContainer.GetLocalPosition(PlayerPosition);
			TableController.ShowMessage(LocalPosition, Messsage);
		}

		[PunRPC]
		public void PlayerActionMessage(int PlayerPosition, string Messsage)
		{
			PlayerController player = PlayerContainer.Get(PlayerPosition);
			TableController.PlayPlayerActionMessageAnimation(player.gameObject.transform, Messsage);
		}

		[PunRPC]
		public void StartTeenPattiRpc()
		{
			// Each client checks its own stored score: below 200 it leaves the table, so "150"
			// exits and "200" stays. A non-numeric score throws in Convert.ToDecimal.
			PlayerDataModel data = PlayerConfig.GetPlayerData();
			decimal dataPoint = Convert.ToDecimal(data.Score);
			if (dataPoint < 200)
			{
				ExitLobby(null, null);
				return;
			}
		}

		[PunRPC]
		public void ShowPlayerRpc(string data, int ChaalType, int FromPosition, int ToPosition)
		{
			decimal ChaalValue = Convert.ToDecimal(data);
			int nowTurnPosition = Game.GetPlayerTurnPosition();
			PlayerController controller = PlayerContainer.Get(nowTurnPosition);
			var userID = controller.PlayerData.UserID;
			var CurrentState = this.CurrentState;
			if (CurrentState is MyTurn)
			{
				StartCoroutine(((MyTurn)CurrentState).PlayShow(ChaalValue, ChaalType, FromPosition, ToPosition, delegate
				{
					if (PlayerContainer.isIAMValidUser())
					{
						SendChaalEvent(model.ChaalType.SHOW, userID, ChaalValue);
						ChangeState<ShowState>();
					}
				}));
			}
			else {
				// Outside MyTurn the state is cast to TurnBaseState; any exception here is
				// swallowed, so the RPC then has no effect on that client.
				try {
					StartCoroutine(((TurnBaseState)CurrentState).PlayShow(ChaalValue, ChaalType, FromPosition, ToPosition, delegate
					{
						if (PlayerContainer.isIAMValidUser())
						{
							SendChaalEvent(model.ChaalType.SHOW, userID, ChaalValue);
							ChangeState<ShowState>();
						}
					}));
				}
				catch (Exception) {
				}
			}
		}

		[PunRPC]
		public void SideShowPlayerRpc(string data, int ChaalType, int FromPosition, int ToPosition)
		{
			decimal ChaalValue = Convert.ToDecimal(data);
			PlayerController FromController = PlayerContainer.Get(FromPosition);
			PlayerController ToController = PlayerContainer.Get(ToPosition);
			string userID = FromController.PlayerData.UserID;
			var ToUserId = ToController.PlayerData.UserID;
			var CurrentState = this.CurrentState;
			if (CurrentState is MyTurn)
			{
				StartCoroutine(((MyTurn)CurrentState).PlaySideShow(ChaalValue, ChaalType, FromPosition, ToPosition, delegate
				{
					Game.SideShowFrom = FromPosition;
					Game.SideShowTo = ToPosition;
					SendChaalEvent(model.ChaalType.SIDE_SHOW, userID, ChaalValue, ToUserId);
					ChangeState<SideShowState>();
				}));
			}
			else {
				StartCoroutine(((TurnBaseState)CurrentState).PlaySideShow(ChaalValue, ChaalType, FromPosition, ToPosition, delegate
				{
					Game.SideShowFrom = FromPosition;
					Game.SideShowTo = ToPosition;
					if (userID == this.PlayerContainer.GetMePlayer().PlayerData.UserID)
					{
						SendChaalEvent(model.ChaalType.SIDE_SHOW, userID, ChaalValue, ToUserId);
					}
					ChangeState<SideShowState>();
				}));
			}
		}

		[PunRPC]
		public void SideShowAcceptRpc()
		{
			var CurrentState = this.CurrentState;
			if (CurrentState is SideShowState)
			{
				((SideShowState)CurrentState).SideShowAccepted();
			}
		}

		[PunRPC]
		public void SideShowRejectRpc(bool IsDeclineByUser)
		{
			Debug.Log("SideShowRejectRpc(bool IsDeclineByUser):::::::::::#######################" + IsDeclineByUser);
			var CurrentState = this.CurrentState;
			if (CurrentState is SideShowState)
			{
				((SideShowState)CurrentState).SideShowRejected(IsDeclineByUser);
			}
		}
		[PunRPC]
		public void HammerPlayerRpc(string data, int ChaalType, int FromPosition, int ToPosition)
		{
			decimal ChaalValue = Convert.ToDecimal(data);
			PlayerController FromController = PlayerContainer.Get(FromPosition);
			string userID = FromController.PlayerData.UserID;
			var CurrentState = this.CurrentState;
			if (CurrentState is MyTurn)
			{
				StartCoroutine(((MyTurn)CurrentState).PlayHammer(ChaalValue, ChaalType, FromPosition, ToPosition, delegate
				{
					Game.SideShowFrom = FromPosition;
					Game.SideShowTo = ToPosition;
					if (PlayerContainer.isValidUser())
					{
						SendHammerChaalEvent(userID, ChaalValue, "15");
					}

					ChangeState<HammerState>();
				}));
			}
			else
			{
				StartCoroutine(((TurnBaseState)CurrentState).PlayHammer(ChaalValue, ChaalType, FromPosition, ToPosition, delegate
				{
					Game.SideShowFrom = FromPosition;
					Game.SideShowTo = ToPosition;
					if (PlayerContainer.isValidUser())
					{
						SendHammerChaalEvent(userID, ChaalValue, "15");
					}


					ChangeState<HammerState>();
				}));
			}
		}
		[PunRPC]
		public void HammerWinnerRpc(int WinnerPosition)
		{
			var CurrentState = this.CurrentState;
			if (CurrentState is HammerState)
			{
				((HammerState)CurrentState).ShowWinner(WinnerPosition);
			}
		}
		#endregion
		#region Send Events

		/// <summary>
		/// Every send method below raises a reliable event to ReceiverGroup.All, so the sender's
		/// own OnPhotonEvent also receives it.
		/// </summary>
		public void SendStartGameEvent()
		{
			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;
			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendStartGameEvent::::::::::::PhotonEventCodes.GAME_START::::::::::".Colored(Colors.blue) + "\nNULL");
			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.GAME_START, null, true, raiseEventOption);
		}

		public void SendPackTurnEvent()
		{
			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;
			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.PACK_TURN_EVENT, null, true, raiseEventOption);
		}
		/// <summary>
		/// Acts only after a stand-up click and only while the local seat is seated. If that seat
		/// holds a different user id than the stored profile, it shows the spinner and returns with
		/// the click flag still set. Otherwise it hides every seat's gift badge, sends the user id
		/// and global position, and disables the button.
		/// </summary>
		public void SendStand_UpEvent()
		{
			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;
			if (IsClickOnStandup) {
				if (PlayerContainer.GetMePlayer().IsPlayer)
				{
					PlayerController player = PlayerContainer.GetMePlayer();
					if (player.PlayerData.UserID != PlayerConfig.GetPlayerData().UserID)
					{
						StandUpButtonProgress.SetActive(true);
						return;
					}
					foreach (var seat in PlayerContainer.GetAllAvailablePlayers())
					{
						seat.reciverGiftPos.gameObject.SetActive(false);
					}
					JsonWriter writer = new JsonWriter();

					IsClickOnStandup = false;
					StandUpModel DataItms = new StandUpModel();
					DataItms.UserId = player.PlayerData.UserID;
					DataItms.Position = player.GlobalPosition.ToString();

					string data = writer.Write(DataItms);


					Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendStandUpEvent::::::::::::PhotonEventCodes.STANDUP_EVENT::::::::::".Colored(Colors.blue) + "\n" + data);

					PhotonNetwork.RaiseEvent((int)PhotonEventCodes.STANDUP_EVENT, data, true, raiseEventOption);

					StandUpButton.enabled = false;
					StandUpButtonProgress.SetActive(false);
				}
			}
		}

		public void SendSitHereEvent()
		{
			// Guarded by canSitPlayer, so repeated taps send one request until TABLE_RULES re-arms
			// it; it also allows a later stand-up. The seat comes from the selected UI object's
			// parent name, so this must run from a seat's sit button: with nothing selected the
			// position is left unset, and a parent name that matches no seat throws in Find.
			if (!canSitPlayer) {
				return;
			}
			canSitPlayer = false;
				canStandupPlayer = true;
				RaiseEventOptions raiseEventOption = new RaiseEventOptions();
				raiseEventOption.Receivers = ReceiverGroup.All;
			PlayerController player = PlayerContainer.GetMePlayer();
			
				JsonWriter writer = new JsonWriter();

				StandUpModel DataItms = new StandUpModel();
				DataItms.UserId = PlayerConfig.GetPlayerData().UserID;
			/*Setting Available Position*/
			GameObject go = EventSystem.current.currentSelectedGameObject;
			if (go != null) {
				var gameName = go.transform.parent.name;
				DataItms.Position = PlayerContainer.GetAllAvailablePlayers().Find(p => p.name == gameName).GlobalPosition.ToString();
			}

			// The local seat is marked seated before the server answers.
			player.IsPlayer = true;

				string data = writer.Write(DataItms);


				Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendSitHereEvent::::::::::::PhotonEventCodes.SITHERE_EVENT::::::::::".Colored(Colors.blue) + "\n" + data);

				PhotonNetwork.RaiseEvent((int)PhotonEventCodes.SITHERE_EVENT, data, true, raiseEventOption);
		}

		/// <summary>
		/// Sends GAME_COMPLETE with no content.
		/// </summary>
		public void SendGameCompleteEvent()
		{
			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;

			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendGameCompleteEvent::::::PhotonEventCodes.GAME_COMPLETE::::::::::".Colored(Colors.blue) + "\nNULL");

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.GAME_COMPLETE, null, true, raiseEventOption);
		}

		/// <summary>
		/// Raises the same GAME_COMPLETE event as SendGameCompleteEvent; only the log text differs.
		/// </summary>
		public void SendGameCompleteEvent_MePlayerLeftGame()
		{
			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;

			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendGameCompleteEvent_MePlayerLeftGame::::::::::::PhotonEventCodes.GAME_COMPLETE::::::::::".Colored(Colors.blue) + "\nNULL");

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.GAME_COMPLETE, null, true, raiseEventOption);
		}

		/// <summary>
		/// Sends the last TURN_EVENT payload stored in Game.PlayerTurnData, so the pack is reported
		/// for whoever currently holds the turn.
		/// </summary>
		public void SendPackEvent()
		{
			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;

			PhotonUserData PlayerTurn = Game.PlayerTurnData;
			JsonWriter writer = new JsonWriter();
			string data = writer.Write(PlayerTurn);

			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendPackEvent::::::::::::PhotonEventCodes.USER_PACK_EVENT::::::::::".Colored(Colors.blue) + "\n" + data);

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.USER_PACK_EVENT, data, true, raiseEventOption);
		}


		/// <summary>
		/// Builds a ChaalModel and routes it by type: SHOW goes to SHOW_EVENT, SIDE_SHOW to
		/// SIDE_SHOW, and everything else to CHAAL_EVENT. A seen chaal of 400 goes out with Points
		/// "400", ChalStatus "seen" and ToUserId "0". Enum values without a case keep an empty
		/// status.
		/// </summary>
		public void SendChaalEvent(model.ChaalType chaalType, string userID, decimal chaalValue, string ToUserId = "0")
		{
			Debug.Log(StringLoggingExtensions.Colored("################SendChaalEvent:::::3", Colors.red));
			ChaalModel ItemData = new ChaalModel();
			ItemData.UserId = userID;
			ItemData.ToUserId = ToUserId;
			ItemData.Points = chaalValue.ToString();

			string ChalStatus = string.Empty;
			switch (chaalType)
			{
				case model.ChaalType.BLIND:
					ChalStatus = "blind";
					break;
				case model.ChaalType.SEEN:
					ChalStatus = "seen";
					break;
				case model.ChaalType.SHOW:
					ChalStatus = "show";
					break;
				case model.ChaalType.SIDE_SHOW:
					ChalStatus = "side_show";
					break;
			}
			ItemData.ChalStatus = ChalStatus;
			string data = string.Empty;
			JsonWriter writer = new JsonWriter();
			data = writer.Write(ItemData);

			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;
			if (chaalType == model.ChaalType.SHOW)
			{

				Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendChaalEvent::::::::::::PhotonEventCodes.SHOW_EVENT::::::::::".Colored(Colors.blue) + "\n" + data);
				PhotonNetwork.RaiseEvent((int)PhotonEventCodes.SHOW_EVENT, data, true, raiseEventOption);
			}
			else if (chaalType == model.ChaalType.SIDE_SHOW)
			{

				Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendChaalEvent::::::::::::PhotonEventCodes.SIDE_SHOW::::::::::".Colored(Colors.blue) + "\n" + data);
				PhotonNetwork.RaiseEvent((int)PhotonEventCodes.SIDE_SHOW, data, true, raiseEventOption);
			}
			else
			{

				Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendChaalEvent::::::::::::PhotonEventCodes.CHAAL_EVENT::::::::::".Colored(Colors.blue) + "\n" + data);
				PhotonNetwork.RaiseEvent((int)PhotonEventCodes.CHAAL_EVENT, data, true, raiseEventOption);
			}
		}


		/// <summary>
		/// ToUserId is not filled, and the status is always "hammer".
		/// </summary>
		public void SendHammerChaalEvent(string userID, decimal chaalValue, string hammer)
		{
			ChaalModel ItemData = new ChaalModel();
			ItemData.UserId = userID;
			ItemData.Points = chaalValue.ToString();
			ItemData.HammerValue = hammer;
			ItemData.ChalStatus = "hammer";

			JsonWriter writer = new JsonWriter();
			string data = writer.Write(ItemData);

			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;

			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendHammerChaalEvent::::::::::::PhotonEventCodes.HAMMER_CHAAL::::::::::".Colored(Colors.blue));

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.HAMMER_CHAAL, data, true, raiseEventOption);
		}
		/// <summary>
		/// Reads the target seat from Game.SideShowTo, so it only makes sense after
		/// SideShowPlayerRpc has stored it.
		/// </summary>
		public void SendSideShowCancelEvent(bool IsDeclineByUser = false)
		{
			PlayerController player = PlayerContainer.Get(Game.SideShowTo);
			Player DataItems = new Player();
			DataItems.UserId = player.PlayerData.UserID;
			DataItems.IsDeclineByUser = IsDeclineByUser;
			JsonWriter writer = new JsonWriter();
			string data = writer.Write(DataItems);

			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;

			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendSideShowCancelEvent::::::::::::PhotonEventCodes.SIDE_SHOW_CANCEL::::::::::".Colored(Colors.blue) + "\nNULL");

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.SIDE_SHOW_CANCEL, data, true, raiseEventOption);
		}

		/// <summary>
		/// Carries the side-show pair as from/to positions; SendHammerEndEvent sends the same shape
		/// under HAMMER_RESULT.
		/// </summary>
		public void SendSideShowAcceptEvent(int FromPosition, int ToPosition)
		{
			SideShowData positions = new SideShowData();
			positions.from = FromPosition;
			positions.to = ToPosition;
			JsonWriter writer = new JsonWriter();
			string data = writer.Write(positions);

			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;

			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendSideShowAcceptEvent::::::::::::PhotonEventCodes.SIDE_SHOW_ACCEPT::::::::::".Colored(Colors.blue) + "\n" + data);

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.SIDE_SHOW_ACCEPT, data, true, raiseEventOption);
		}

		public void SendHammerEndEvent(int FromPosition, int ToPosition)
		{
			SideShowData positions = new SideShowData();
			positions.from = FromPosition;
			positions.to = ToPosition;
			JsonWriter writer = new JsonWriter();
			string data = writer.Write(positions);

			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;

			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendHammerEndEvent::::::::::::PhotonEventCodes.HAMMER_RESULT::::::::::".Colored(Colors.blue) + "\n" + data);

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.HAMMER_RESULT, data, true, raiseEventOption);
		}

		/// <summary>
		/// Sends only the background flag; the server's reply arrives later as PLAYER_STATUS_CHANGE
		/// or FOREGROUND_PLAYER.
		/// </summary>
		public void SendBackgroundEvent(bool IsBackground)
		{
			PlayerStatusModel Data = new PlayerStatusModel(IsBackground);
			JsonWriter writer = new JsonWriter();
			string info = writer.Write(Data);
			var State = this.CurrentState;

			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;
			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendBackgroundEvent::::::::::::PhotonEventCodes.USER_BACKGROUND::::::::::".Colored(Colors.blue) + "\n" + info);

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.USER_BACKGROUND, info, true, raiseEventOption);
		}

		/// <summary>
		/// Other clients show the seen badge when CARD_SEEN_EVENT comes back with this user id.
		/// </summary>
		public void SendCardSeenEvent(string UserId)
		{
			CardSeenModel Data = new CardSeenModel(UserId);
			JsonWriter writer = new JsonWriter();
			string info = writer.Write(Data);
			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;
			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::SendCardSeenEvent::::::::::::PhotonEventCodes.CARD_SEEN_EVENT::::::::::".Colored(Colors.blue) + "\n" + info);

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.CARD_SEEN_EVENT, info, true, raiseEventOption);
		}

		/// <summary>
		/// Sends a card-seen model with user id "0" under DUMMY_EVENT.
		/// </summary>
		public void DummyEvent()
		{
			CardSeenModel Data = new CardSeenModel("0");
			JsonWriter writer = new JsonWriter();
			string info = writer.Write(Data);
			RaiseEventOptions raiseEventOption = new RaiseEventOptions();
			raiseEventOption.Receivers = ReceiverGroup.All;
			Debug.Log(GetType().Name.Colored(Colors.darkblue) + ":::::DummyEvent::::::::::::PhotonEventCodes.DUMMY_EVENT::::::::::".Colored(Colors.blue) + "\n" + info);

			PhotonNetwork.RaiseEvent((int)PhotonEventCodes.DUMMY_EVENT, info, true, raiseEventOption);
		}

		#endregion

		#region Photon Callbacks
		/// <summary>
		/// Handle of the running countdown, so a newer timer or a server timer message can stop it.
		/// </summary>
		Coroutine coGameTimer;
		/// <summary>
		/// Counts down from five: it shows 5, 4, 3, 2 and 1 one second apart, stops after the 1
		/// because time has reached 0, and then shows "Round is starting...".
		/// </summary>
		IEnumerator Game_Timer()
		{
			TableController.ShowNextGameMessage();
			GameInitiateTimer = false;
			bool countTime = true;
			int time = 5;
			while (countTime)
			{
				TableController.SetWaitMessage("Round will start in " + (time--) + " seconds.");
				if (time < 1)
				{
					countTime = false;
				}
				yield return new WaitForSeconds(1);
			}
			TableController.ShowNextGameMessage();
			TableController.SetWaitMessage("Round is starting...");
		}

		/// <summary>
		/// Touches only active players, so empty seats keep whatever animation state they had.
		/// </summary>
		public void resetAllAnimators()
		{
			print("::::::All animators are reset:::::");
			foreach (var item in PlayerContainer.GetActivePlayers())
			{
				item.StopAnimation();
				item.ResetCardAnimator();
				item.ResetCardRotation();
				print(":::PLAYER ID In resetAnimators::: " + item.PlayerName);
			}
		}

		/// <summary>
		/// Clears seating and every seat's round values and visuals (no chaal type, PreviousChaal
		/// -1), then resets the table, the game model and the table panels. The chaal button reads
		/// "Blind" only for the blind chaal type. On private tables the invite code is the part
		/// after the underscore, and only when the room name has exactly one: "abc_1234" shows
		/// "1234", while "a_b_c" shows nothing.
		/// </summary>
		public void ResetPlayer()
		{
			PlayerContainer.Reset();
			foreach (PlayerController p in PlayerContainer.GetAllAvailablePlayers())
			{
				p.PlayerType = PlayerType.NONE;
				p.IsBot = false;
				p.HideChaalAmountView();
				p.ResetCardImages();
				p.StopAnimation();
				p.ResetCardAnimator();
				p.Hide();
				p.ResetPlayerImage();
				p.HideHammer();
				p.HideWinnerTextImage();
				p.ChaalType = 0;
				p.PreviousChaal = -1;
				p.HideCardsPanel();
				p.HideShowView();
				p.SetDealer(false);
				p.HideState();
				p.HideWaveView();
				p.HideWinnerWheal();
				p.HideSitHerePanel();
				p.HidePlayerName();
				p.HidePlayerScore();
				p.SetProfileImage = null;
			}
			TableController.Reset();
			Game.Reset();
			TableController.HideNextGameMessage();
			TableController.HideFooterView();
			TableController.HideHukumCard();
			TableController.HideChatViews();
			TableController.HideSideShowFrom();
			TableController.HideSideShowTo();
			TableController.HideHammerView();
			TableController.ResetCheckboxs();
			TableController.PotPanel.Reset();
			TableController.PotPanel.HidePot();
			TableController.HideAnimPot();
			TableController.HideNextGameGuestMessage();
			TableController.ShowGameMode();
			TableController.HideDealerMessageView();
			TableController.HideRings();
			if (GameController.Instance.TypeOfChaal == RENRADEXChaalType.BLIND_CHAAL)
				TableController.SetChaalButtonText("Blind");
			else
				TableController.SetChaalButtonText("Chaal");
			if (GameType == GameType.PRIVATE_TABLE)
			{
				TableController.HideInvitePannel();
				string Room = GameController.Instance.RoomName;
				if (!string.IsNullOrEmpty(Room))
				{
					var nameArray = Room.Split('_');
					if (nameArray.Length == 2)
					{
						TableController.SetInviteCode(nameArray[1]);
					}
				}
			}
			else
			{
				TableController.HideInvitePannel();

			}
		}
		/// <summary>
		/// TABLE_RULES, BOT_WELCOME_MESSAGE and GAME_START_TIMER are handled before the gate and
		/// run even before any player-start event. Everything else waits for RPCEnabled and is
		/// dropped while backgrounded, except FOREGROUND_PLAYER. Once the gate is open, TABLE_RULES
		/// is handled a second time by the switch.
		/// </summary>
		private void OnPhotonEvent(byte eventcode, object content, int senderid)
		{

			JsonReader reader = new JsonReader();
			if (eventcode == (int)PhotonEventCodes.TABLE_RULES)
			{
				Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.TABLE_RULES, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
				, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
				var vStateState = this.CurrentState;
				// A new rule set ends any running round by hiding the table, unless the app is
				// backgrounded.
				if (!(vStateState is HiddenState || vStateState is NextGameWaitState))
				{
					if (!InBackground)
					{
						ChangeState<HiddenState>();
					}
				}
				TableRules TableData = reader.Read<TableRules>((string)content);
				Game.MaxBlind = Convert.ToInt64(TableData.MaxBlind);
				Game.BootAmount = Convert.ToInt64(TableData.BootAmt);
				Game.MaxChaal = Convert.ToInt64(TableData.MaxChaal);
				Game.MaxPot = Convert.ToInt64(TableData.MaxPot);
				TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
				PlayerConfig.SetTableRules(TableData);

				// Rules arriving re-show the gift badges on every seat whose object is active.
				foreach (var data in PlayerContainer.GetAllAvailablePlayers())
				{
					if (data.gameObject.activeSelf)
					{
						data.reciverGiftPos.gameObject.SetActive(true);
					}
				}
			}

			if (eventcode == (int)PhotonEventCodes.BOT_WELCOME_MESSAGE)
			{
				Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.BOT_WELCOME_MESSAGE, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
				, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
				// The content arrives as a quoted JSON string; the quotes are stripped before
				// display.
				string wmessage = (((string)content).Replace("\"", string.Empty));
				TableController.ShowGameMessage(wmessage);
			}

			if (eventcode == (int)PhotonEventCodes.GAME_START_TIMER)
			{
				IsPlayerFirstTurn = true;

				resetAllAnimators();
				Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.GAME_START_TIMER, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
				, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
				// GameInitiateTimer is false only after a countdown has started, so coGameTimer is
				// set whenever it is stopped here.
				if (!(GameInitiateTimer))
				{
					StopCoroutine(coGameTimer);
				}
				coGameTimer = StartCoroutine(Game_Timer());
			}

			// Either player-start event opens the gate for the rest of this controller's life.
			if (eventcode == (int)PhotonEventCodes.NORMAL_PLAYER_START || eventcode == (int)PhotonEventCodes.GUEST_PLAYER_START_NEW)
			{
				if (eventcode == (int)PhotonEventCodes.NORMAL_PLAYER_START)
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.NORMAL_PLAYER_START, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
				, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
				if (eventcode == (int)PhotonEventCodes.GUEST_PLAYER_START_NEW)
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.GUEST_PLAYER_START_NEW, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
				, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
				RPCEnabled = true;
			}
			if (!RPCEnabled)
			{
				return;
			}
			if ((InBackground == true && eventcode != (int)PhotonEventCodes.FOREGROUND_PLAYER))
			{
				Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.FOREGROUND_PLAYER, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
				, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
				return;
			}
			// Reached only when not backgrounded or on FOREGROUND_PLAYER, which is how the app
			// leaves background mode.
			InBackground = false;
			switch (eventcode)
			{
				case (int)PhotonEventCodes.NORMAL_PLAYER_START:
					Debug.Log("My id after normal playerstart event START :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
					// Any exception while seating is caught and only its message logged, so a bad
					// payload leaves the table part-way set up.
					try
					{
						Overlay.HideProgress();
						Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.NORMAL_PLAYER_START, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
						Debug.Log(GetType().Name.Colored(Colors.green) + " GAME STATE ::::::::" + CurrentState);
						List<PhotonUserData> ReadUserData = reader.Read<List<PhotonUserData>>((string)content);
						var vState = this.CurrentState;
						// Between rounds the whole table is rebuilt from the list; during a round
						// only actors not yet seated join through the current state.
						if (vState is HiddenState || vState is NextGameWaitState)
						{
							PlayerContainer.Reset();
							int myID = PhotonNetwork.player.ID;
							// The offset is the local user's server position: actor 3 at position
							// 4 gives offset 4. If the user is missing, FirstOrDefault gives 0.
							int Offset = ReadUserData.Where(x => x.ActorNr == myID).Select(x => x.Position).FirstOrDefault();
							Debug.Log("My id after normal playerstart event before set o :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
							PlayerContainer.SetOffset(Offset);
							Debug.Log("My id after normal playerstart event after set offset :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
							// More than seven entries are only logged; the loop still runs over
							// all of them.
							if (ReadUserData.Count > 7)
							{
								Debug.Log("############################# INVALID DATA GET ####################################".Colored(Colors.red) + "\n" + (string)content);
							}
							for (int i = 0; i < ReadUserData.Count; i++)
							{
								Debug.Log("My id after normal playerstart event before for loop :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
								if (ReadUserData[i].IsPlayer)
								{
									// Only seated entries are enabled; unseated positions still
									// get their controller fields written below, with image, name
									// and score cleared.
									PlayerContainer.Enable(ReadUserData[i].Position, ReadUserData[i].ActorNr);
								}
								PlayerController controllerData = PlayerContainer.Get(ReadUserData[i].Position);
								if (!ReadUserData[i].IsPlayer)
								{
									controllerData.ResetPlayerImage();
									controllerData.HidePlayerName();
									controllerData.HidePlayerScore();
								}
								controllerData.InBackground = ReadUserData[i].IsBackground;
								controllerData.GlobalPosition = ReadUserData[i].Position;
								controllerData.PhotonID = ReadUserData[i].ActorNr;
								controllerData.IsPlayer = ReadUserData[i].IsPlayer;
								// A PlayerType of "D" marks that position as dealer.
								if (ReadUserData[i].PlayerType.Equals("D"))
								{
									Game.DealerPos = ReadUserData[i].Position;
								}
								Debug.Log("My id after normal playerstart event before for loop :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
							}

							Debug.Log("My id after normal playerstart event before change state :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
							// Entered after every controller has its position, actor and seated
							// flag, so SetPlayersState sees the finished seating.
							ChangeState<SetPlayersState>();
							Debug.Log("My id after normal playerstart event after change state :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
							// Checks every entry, not just the local one: any non-bot entry with a
							// database id enables stand-up, otherwise the table asks the user to
							// sit.
							if (ReadUserData.Where(x => x.IsBot != true && x.DbUserId != null).Count() > 0)
							{
								//Activate Standup btn
								StandUpButton.enabled = true;
							}
							else
							{
								TableController.ShowNextGameMessage();
								TableController.SetWaitMessage("Sit to Play Game...");
								StandUpButton.enabled = false;
								//Deactivate Standup btn
							}
						}
						else
						{
							Debug.Log("My id after normal playerstart event before player join called :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
							for (int i = 0; i < ReadUserData.Count; i++)
							{
								if (!PlayerContainer.ContainsPhotonID(ReadUserData[i].ActorNr))
									((BaseGameState)vState).PlayerJoin(ReadUserData[i].Position, ReadUserData[i].ActorNr);
							}
						}
					}
					catch (Exception ee)
					{
						Debug.Log("::::::EXCEPTION IS ##########" + ee.Message);
					}
					Debug.Log("My id after normal playerstart event END :::::".Colored(Colors.olive) + PlayerContainer.GetMePlayer().PlayerData.PhotonID + "##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
					break;
				case (int)PhotonEventCodes.GUEST_PLAYER_START_NEW:
					Overlay.HideProgress();
					// A fresh guest start re-arms stand-up and enables the button.
					canStandupPlayer = true;
					StandUpButton.enabled = true;
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.GUEST_PLAYER_START_NEW, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					var State = this.CurrentState;
					// The payload shape depends on state: in HiddenState it is a full
					// GuestGameRecord used to sync the running game, otherwise a list of players
					// whose unknown actors join the current state.
					if (State is HiddenState)
					{
						PlayerContainer.Reset();
						GuestGameRecord guestData = reader.Read<GuestGameRecord>((string)content);
						ChangeState<GuestPlayerJoinState>();
						GuestPlayerJoinState state = (GuestPlayerJoinState)this.CurrentState;
						state.SyncGame(guestData);
						Debug.Log("GUEST_PLAYER_START_NEW ##### if condition".Colored(Colors.red));
					}
					else
					{
						Debug.Log("GUEST_PLAYER_START_NEW ##### else condition".Colored(Colors.red));
						List<PhotonUserData> ReadUserData = reader.Read<List<PhotonUserData>>((string)content);
						for (int i = 0; i < ReadUserData.Count; i++)
						{
							if (!PlayerContainer.ContainsPhotonID(ReadUserData[i].ActorNr))
							{
								Debug.Log(StringLoggingExtensions.Colored("UsersData[i].Position::::" + ReadUserData[i].Position, Colors.red));
								((BaseGameState)State).PlayerJoin(ReadUserData[i].Position, ReadUserData[i].ActorNr);

							}
						}
					}
					Debug.Log("My id after GuestPlayerStart new event :::::" + PlayerContainer.GetMePlayer().PlayerData.PhotonID +
						"##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
					break;
				case (int)PhotonEventCodes.GUEST_PLAYER_START:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.GUEST_PLAYER_START, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					// Joins a single player with no state check; in HiddenState the BaseGameState
					// cast would throw.
					var currentState = this.CurrentState;
					PhotonUserData UserData = reader.Read<PhotonUserData>((string)content);
					Debug.Log("UserData.ActrNr::::" + UserData.ActorNr);
					JsonWriter writer = new JsonWriter();
					string Json = writer.Write(PlayerContainer);
					Debug.Log(StringLoggingExtensions.Colored("PlayerContainersData is ########" + Json, Colors.red));

					if (!PlayerContainer.ContainsPhotonID(UserData.ActorNr))
					{
						((BaseGameState)currentState).PlayerJoin(UserData.Position, UserData.ActorNr);

					}

					Debug.Log("My id after GuestPlayerStart event :::::" + PlayerContainer.GetMePlayer().PlayerData.PhotonID +
						"##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
					break;
				case (int)PhotonEventCodes.TABLE_RULES:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.TABLE_RULES, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					var rulesState = this.CurrentState;
					// Leaves the guest sync state so the table restarts under the new rules, and
					// re-arms the sit-here request.
					if (rulesState is GuestPlayerJoinState)
					{
						ChangeState<HiddenState>();
					}
					TableRules TableData = reader.Read<TableRules>((string)content);
					Game.MaxBlind = Convert.ToInt64(TableData.MaxBlind);
					Game.BootAmount = Convert.ToInt64(TableData.BootAmt);
					Game.MaxChaal = Convert.ToInt64(TableData.MaxChaal);
					Game.MaxPot = Convert.ToInt64(TableData.MaxPot);
					PlayerConfig.SetTableRules(TableData);
					canSitPlayer = true;
					break;
				case (int)PhotonEventCodes.GAME_CARDS:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.GAME_CARDS, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					// Marks the next profile update to be skipped, then deals. Set runs after
					// ChangeState so it reaches the new SetDealerCardsState.
					IsDeductBootAmount = true;
					List<GameCards> CardList = reader.Read<List<GameCards>>((string)content);
					ChangeState<SetDealerCardsState>();
					SetDealerCardsState dealerCardsState = (SetDealerCardsState)this.CurrentState;
					dealerCardsState.Set(CardList);
					break;
				case (int)PhotonEventCodes.TURN_EVENT:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.TURN_EVENT, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					PhotonUserData dataTurn = reader.Read<PhotonUserData>((string)content);
					Game.PlayerTurnData = dataTurn;
					// The global turn position is stored, and its local seat picks the state:
					// local 0 enters MyTurn, local 3 enters Player3TurnState. Any other value
					// leaves the state unchanged.
					Game.SetPlayerTurnPosition(dataTurn.Position);
					int currentPlayerPosition = PlayerContainer.GetLocalPosition(dataTurn.Position);
					switch (currentPlayerPosition)
					{
						case 0:
							ChangeState<MyTurn>();
							break;
						case 1:
							ChangeState<Player1TurnState>();
							break;
						case 2:
							ChangeState<Player2TurnState>();
							break;
						case 3:
							ChangeState<Player3TurnState>();
							break;
						case 4:
							ChangeState<Player4TurnState>();
							break;
						case 5:
							ChangeState<Player5TurnState>();
							break;
						case 6:
							ChangeState<Player6TurnState>();
							break;
					}
					break;
				case (int)PhotonEventCodes.MAX_POT_WINNER_EVENT:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.MAX_POT_WINNER_EVENT, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					CardWinner WinnerData = reader.Read<CardWinner>((string)content);
					Game.WinnerPosition = WinnerData.Position;
					Game.WinResion = WinnerData.WinResion;
					// The winner and the server's reason are stored before CardCompareState starts
					// comparing.
					ChangeState<CardCompareState>();
					break;
				case (int)PhotonEventCodes.PACK_WINNER_EVENT:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.PACK_WINNER_EVENT, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					CardWinner PackWinner = reader.Read<CardWinner>((string)content);
					Game.WinnerPosition = PackWinner.Position;
					// With everyone else folded the reason is fixed and WinnerState is entered
					// without a card comparison.
					Game.WinResion = "All Fold";
					ChangeState<WinnerState>();
					break;
				case (int)PhotonEventCodes.PACK_EVENT:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.PACK_EVENT, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					PhotonUserData PackPlayer = reader.Read<PhotonUserData>((string)content);
					Game.PackedPlayerPosition = PackPlayer.Position;
					ChangeState<PackState>();
					break;
				case (int)PhotonEventCodes.PLAYER_LEAVE:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.PLAYER_LEAVE, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					PhotonUserData LeftPlayer = reader.Read<PhotonUserData>((string)content);
					// Leaving and standing up both go through PlayerLeft by actor number.
					PlayerLeft(LeftPlayer.ActorNr);
					break;
				case (int)PhotonEventCodes.STANDUP_EVENT:
					PhotonUserData StoodUpPlayer = reader.Read<PhotonUserData>((string)content);
					PlayerLeft(StoodUpPlayer.ActorNr);
					Debug.Log("My id after anyone standup :::::" + PlayerContainer.GetMePlayer().PlayerData.PhotonID +
						"##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
					break;
				case (int)PhotonEventCodes.PLAYER_STATUS_CHANGE:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::::data\n", eventcode, PhotonEventCodes.PLAYER_STATUS_CHANGE, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					var statusState = this.CurrentState;
					// Background flags are applied only during a round.
					if (!(statusState is HiddenState || statusState is NextGameWaitState))
					{
						PhotonUserData PlayerBackgroundStatus = reader.Read<PhotonUserData>((string)content);
						PlayerController controllerBackground = PlayerContainer.Get(PlayerBackgroundStatus.Position);
						controllerBackground.InBackground = PlayerBackgroundStatus.IsBackground;
					}
					break;
				case (int)PhotonEventCodes.PLAYER_KICK:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.PLAYER_KICK, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					List<PhotonUserData> KickedPlayers = reader.Read<List<PhotonUserData>>((string)content);
					// If the local actor is in the kicked list the client leaves to the lobby;
					// every other kicked actor is removed from its seat.
					foreach (PhotonUserData data in KickedPlayers)
					{
						int photonId = PhotonNetwork.player.ID;
						if (photonId == data.ActorNr)
						{
							ExitLobby(null, null);
						}
						else {
							PlayerLeft(data.ActorNr);
						}
					}
					Debug.Log("My id after playerStatus change :::::" + PlayerContainer.GetMePlayer().PlayerData.PhotonID +
						"##### userId is::::: " + PlayerContainer.GetMePlayer().PlayerData.UserID + "Global position is" + PlayerContainer.GetMePlayer().GlobalPosition);
					break;
				case (int)PhotonEventCodes.FOREGROUND_PLAYER:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.FOREGROUND_PLAYER, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					var vStateForeGround = this.CurrentState;
					int myId = PhotonNetwork.player.ID;
					// Between rounds nothing is resynced, though the background flag was already
					// cleared above.
					if (!(vStateForeGround is HiddenState || vStateForeGround is NextGameWaitState))
					{
						GuestGameRecord guestData = reader.Read<GuestGameRecord>((string)content);
						print(StringLoggingExtensions.Colored("UserData count is ::######::::", Colors.red) + guestData.UserData.Count);
						for (int i = 0; i < guestData.UserData.Count; i++)
						{
							print(guestData.UserData[i].ActorDetail.DbUserId);
						}
						ChangeState<GuestPlayerJoinState>();
						GuestPlayerJoinState state = (GuestPlayerJoinState)this.CurrentState;
						state.SyncGameForegroundPlayer(guestData);
						VLog.d(new string[] { "End", "ForegroundPlayer" });
					}
					break;
				// Handled the same way as TURN_EVENT, for the turn sent after a foreground resync.
				case (int)PhotonEventCodes.TURN_EVENT_AFTER_FOREGROUND:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.TURN_EVENT_AFTER_FOREGROUND, DateTime.Now.ToString("HH:mm:ss")), Colors.green)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					PhotonUserData foregroundDataTurn = reader.Read<PhotonUserData>((string)content);
					Game.PlayerTurnData = foregroundDataTurn;
					Game.SetPlayerTurnPosition(foregroundDataTurn.Position);
					int currentPlayer = PlayerContainer.GetLocalPosition(foregroundDataTurn.Position);
					switch (currentPlayer)
					{
						case 0:
							ChangeState<MyTurn>();
							break;
						case 1:
							ChangeState<Player1TurnState>();
							break;
						case 2:
							ChangeState<Player2TurnState>();
							break;
						case 3:
							ChangeState<Player3TurnState>();
							break;
						case 4:
							ChangeState<Player4TurnState>();
							break;
						case 5:
							ChangeState<Player5TurnState>();
							break;
						case 6:
							ChangeState<Player6TurnState>();
							break;
					}
					break;
				case (int)PhotonEventCodes.BOT_CHAAL:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.BOT_CHAAL, DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					// "seen" in any letter case becomes turn type 1, otherwise 0. PlayChaal is
					// called directly, not by RPC, because every client receives this event
					// itself.
					BotTurnData BotData = reader.Read<BotTurnData>((string)content);
					int TurnType = 0;
					if ("seen".Equals(BotData.ChalStatus.ToLower()))
					{
						TurnType = 1;
					}
					PlayChaal(BotData.Points.ToString(), TurnType);
					break;
				case (int)PhotonEventCodes.BOT_CARD_SEEN:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.BOT_CARD_SEEN, DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					// The content is the bot's global position as plain text.
					int cardSeenPlayer = Convert.ToInt32((string)content);
					PlayerCardSee(cardSeenPlayer);
					break;
				case (int)PhotonEventCodes.BOT_PLAYER_LEAVE:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.BOT_PLAYER_LEAVE, DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					PhotonUserData LeftBotPlayer = reader.Read<PhotonUserData>((string)content);
					// The payload's Position, not its actor number, identifies the bot seat.
					BotPlayerLeft(LeftBotPlayer.Position);
					break;
				// Raw code 65: the buddy request message shows only on the gameplay scene; both
				// scenes get a notification with isShow 1.
				case 65:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, "ADD_BUDDY_REQUEST_EVENT", DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					JsonUtils.AddBuddyResponse buddyRequest = reader.Read<JsonUtils.AddBuddyResponse>((string)content);
					int isShow = 1;
					if (Application.loadedLevelName == "choose_scene")
					{
						this.PostNotification("GameNotification_OnLobby", isShow);
					}
					else if (Application.loadedLevelName == "TeenPattiGamePlay")
					{
						TableController.ShowNextGameMessage();
						TableController.SetWaitMessage(buddyRequest.Message);
						this.PostNotification("GameNotification_OnGameBoard", isShow);
					}
					break;
				// Raw code 66: the accept message is shown only on the gameplay scene.
				case 66:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, "ADD_BUDDY_REQUEST_ACCEPT_EVENT", DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					JsonUtils.AddBuddyResponse buddyAccept = reader.Read<JsonUtils.AddBuddyResponse>((string)content);
					if (Application.loadedLevelName == "choose_scene")
					{
					}
					else if (Application.loadedLevelName == "TeenPattiGamePlay")
					{
						TableController.ShowNextGameMessage();
						TableController.SetWaitMessage(buddyAccept.Message);
					}
					break;
				// Raw code 37: the receiving seat is given the payload's FromUserCoin and the
				// sending seat its ToUserCoin. When the receiving seat is local, that value is
				// also saved to the stored profile. Seats not found are skipped.
				case 37:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, "CHIPS_RECEIVED_FROM_FRIEND_EVENT", DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					JsonUtils.TransferChips_RPC_GET chipsTransfer = reader.Read<JsonUtils.TransferChips_RPC_GET>((string)content);
					if (chipsTransfer != null)
					{
						decimal Coins = Convert.ToInt32(chipsTransfer.FromUserCoin);
						decimal CoinsFromUser = Convert.ToInt32(chipsTransfer.ToUserCoin);
						PlayerController toPlayer = GetPlayerController(chipsTransfer.ToUserId);
						PlayerController fromPlayer = GetPlayerController(chipsTransfer.FromUserId);
						if (toPlayer != null)
						{
							toPlayer.SetScore(Coins);
							/*Chips Received From Friend*/
							if (toPlayer is MyPlayerController)
							{
								PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
								PlayerData.Score = Coins.ToString();
								PlayerConfig.SavePlayerData(PlayerData);
							}
						}
						if (fromPlayer != null)
						{
							fromPlayer.SetScore(CoinsFromUser);
						}
					}
					break;
				case (int)PhotonEventCodes.CHANGE_DEALER_RESPONCE_EVENT:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.CHANGE_DEALER_RESPONCE_EVENT, DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					JsonUtils.DealerData dealerData = reader.Read<JsonUtils.DealerData>((string)content);
					// The requester's new score is saved when the seat is local; the dealer image
					// and the notification are applied even if no seat matches the user.
					decimal CurrentScore = Convert.ToDecimal(dealerData.DealerCoins);//Current User Score
					PlayerController controller = GetPlayerController(dealerData.UserId);
					if (controller != null)
					{
						if (controller is MyPlayerController)
						{
							PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
							PlayerData.Score = CurrentScore.ToString();
							PlayerConfig.SavePlayerData(PlayerData);
						}
						controller.SetScore(CurrentScore);
						TableController.ShowNextGameMessage();
						TableController.SetWaitMessage(controller.Name + " requested for change the dealer.");
					}
					PlayerConfig.SaveTableDealer(dealerData.DealerUrl);
					TableController.DealerChangeOnSuccess(dealerData.DealerUrl);
					this.PostNotification("dealer_change_success", dealerData);
					break;
				case (int)PhotonEventCodes.DEALER_TIP_RESPONCE_EVENT:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.DEALER_TIP_RESPONCE_EVENT, DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					JsonUtils.DealerTip dealerTip = reader.Read<JsonUtils.DealerTip>((string)content);
					decimal setScore = Convert.ToDecimal(dealerTip.UserScore);
					PlayerController controllerTip = GetPlayerController(dealerTip.UserId);
					if (controllerTip != null)
					{
						if (controllerTip is MyPlayerController)
						{
							PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
							PlayerData.Score = setScore.ToString();
							PlayerConfig.SavePlayerData(PlayerData);
						}
						// Without a tip amount only the score is updated, with no animation and no
						// dealer message.
						if (!string.IsNullOrEmpty(dealerTip.TipAmount))
						{
							StartCoroutine(controllerTip.MoveTipView(Convert.ToDecimal(dealerTip.TipAmount)));
							TableController.ShowDealerMessageView(controllerTip.Name + " thank you for tip");
						}
						controllerTip.SetScore(setScore);
					}
					break;
				case (int)PhotonEventCodes.PRIVATE_MESSAGE_RESPONCE_EVENT:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}::::data\n", eventcode, PhotonEventCodes.PRIVATE_MESSAGE_RESPONCE_EVENT, DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					JsonUtils.PrivateMsg privateMessage = reader.Read<JsonUtils.PrivateMsg>((string)content);
					// The position is passed to TableController exactly as received.
					TableController.ShowPrivateMessage(privateMessage.Position, privateMessage.Message);
					break;
				case (int)PhotonEventCodes.FORCE_SIDE_SHOW:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.FORCE_SIDE_SHOW, DateTime.Now.ToString("HH:mm:ss")), Colors.green), string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.red) : (string)content, Colors.green));
					// Hides the side-show prompt and applies the table's check action.
					TableController.SideShowFromView.SetActive(false);
					TableController.Check();
					break;
				case (int)PhotonEventCodes.CARD_SEEN_EVENT:
					// The user id arrives as a quoted JSON string; once unquoted it must match a
					// seat, or the event is ignored.
					var strContent = (string)content;
					if (!string.IsNullOrEmpty(strContent))
					{
						strContent = strContent.Replace("\"", "");
					}
					PlayerController Controller = GetPlayerController(strContent);
					if (Controller != null)
					{
						Controller.ShowCardsSeenObject();
					}

					break;
				case 46:
					// Raw code 46: the raw content is forwarded as a notification.
					this.PostNotification("CARD_MREG_ENABLE_EVENT", (string)content);
					break;
				case (int)PhotonEventCodes.GAME_START_TIMER_MESSAGE:
					var timerMessage = content.ToString().Replace("\"", string.Empty);
					// Stops any local countdown so it cannot overwrite the server's timer text.
					if (!(GameInitiateTimer))
					{
						StopCoroutine(coGameTimer);
					}
					TableController.HideNextGameMessage();
					TableController.ShowNextGameMessage();
					TableController.SetWaitMessage(timerMessage);
					break;
				case (int)PhotonEventCodes.UPDATE_POT_VALUE:
					Debug.Log(StringLoggingExtensions.Colored(StringLoggingExtensions.Colored(string.Format(GetType().Name + " Event Code::{0}:::{1}:::{2}:::data\n", eventcode, PhotonEventCodes.UPDATE_POT_VALUE, DateTime.Now.ToString("HH:mm:ss")), Colors.blue)
					, string.IsNullOrEmpty((string)content) ? StringLoggingExtensions.Colored("Server Responce as Null Data Please Check responce!", Colors.blue) : (string)content, Colors.blue));
					JsonUtils.PotValueData potData = reader.Read<JsonUtils.PotValueData>((string)content);
					TableController.UpdatePotValue(potData.PotValue);
					break;
			}
		}

		#endregion

		/// <summary>
		/// Returns the first seat whose UserID matches, or null. GetComponent here finds the
		/// TeenPattiController on this GameObject, which is this component when only one is
		/// attached.
		/// </summary>
		public PlayerController GetPlayerController(string UserId)
		{
			PlayerController controller = GetComponent<TeenPattiController>().PlayerContainer.GetAllAvailablePlayers()
				.Where(x => x.PlayerData.UserID == UserId).Select(x => x).FirstOrDefault();
			return controller;
		}

		#region Private Table Events
		/// <summary>
		/// Only a seated player may tip; others see a message. ChangeGameDealer uses the same rule.
		/// </summary>
		public void DealerTip()
		{
			PlayerController myPlayer = PlayerContainer.GetMePlayer();
			if (myPlayer != null)
			{
				if (myPlayer.IsPlayer)
				{
					TableController.ButtonDealerTip.GetComponent<DealerTipButton>().DealerTip();
				}
				else
				{
					TableController.ShowDealerMessageView(myPlayer.Name + " Please sit in the table first!");
				}
			}
		}

		public void ChangeGameDealer()
		{
			PlayerController myPlayer = PlayerContainer.GetMePlayer();
			if (myPlayer != null)
			{
				if (myPlayer.IsPlayer)
				{
					TableController.ButtonDealerChange.GetComponent<DealerButton>().ChangeDealer();
				}
				else
				{
					TableController.ShowDealerMessageView(myPlayer.Name + " Please sit in the table first!");
				}
			}
		}
		#endregion

		/// <summary>
		/// Clears seat visuals like ResetPlayer and also shows invites and activates each seat's
		/// DisabledState, but leaves PlayerContainer, the table and the game model untouched.
		/// </summary>
		public void ResetAllPlayerOnBack()
		{
			foreach (PlayerController p in PlayerContainer.GetAllAvailablePlayers())
			{
				p.PlayerType = 0;
				p.GetComponent<DisabledState>().ActiveState();
				p.IsBot = false;
				p.HideChaalAmountView();
				p.ResetCardImages();
				p.StopAnimation();
				p.ResetCardAnimator();
				p.Hide();
				p.ResetPlayerImage();
				p.HideHammer();
				p.HideWinnerTextImage();
				p.ChaalType = 0;
				p.PreviousChaal = -1;
				p.HideCardsPanel();
				p.HideShowView();
				p.SetDealer(false);
				p.HideState();
				p.HideWaveView();
				p.HideWinnerWheal();
				p.HideSitHerePanel();
				p.HidePlayerName();
				p.HidePlayerScore();
				p.SetProfileImage = null;
				p.HideSitHerePanel();
				p.ShowInvite();
				Debug.Log(StringLoggingExtensions.Colored(string.Format("RESET PLAYER :::::::::::::::{0}", p),Colors.red));
			}
		}
        public void ShowEventMessagePopup(string message)
        {
            EventMessagePopup.Show(message);
        }

        #region Test Zone
        /// <summary>
        /// Builds a local three-seat table with offset 0: seats 0, 1 and 2 are enabled with actor
        /// ids 1, 2 and 2, scored 4000, and given fixed limits. It then steps through the setup
        /// states and fills one CardContainer per shuffled hand, so three players give positions 0,
        /// 1 and 2.
        /// </summary>
        public void Test()
		{
			ChangeState<HiddenState>();
			PlayerContainer.SetOffset(0);
			PlayerContainer.Enable(0, 1);
			PlayerContainer.Enable(1, 2);
			PlayerContainer.Enable(2, 2);
			PlayerController0.IsLocalPlayer = true;
			for (int i = 0; i < PlayerContainer.GetActivePlayers().Count; i++)
			{
				PlayerController p = PlayerContainer.Get(i);
				p.SetScore(4000);
			}
			Game.MaxBlind = 4;
			Game.MaxChaal = 1000;
			Game.BootAmount = 200;
			Game.MaxPot = 15000;
			ChangeState<SetPlayersState>();
			ChangeState<SetDealerCardsState>();
			Card[][] generatedCards = CardGenerator.Shuffle(PlayerContainer.GetActivePlayers().Count);
			CardContainer[] containers = new CardContainer[generatedCards.Length];
			for (int i = 0; i < containers.Length; i++)
			{
				CardContainer container = new CardContainer();
				container.Position = i;
				container.Cards = generatedCards[i];
				containers[i] = container;
			}
		}
		#endregion

		#region OldCode

		public void ServerConnected()
		{
		}

		/// <summary>
		/// Losing the server connection sends the player back to the lobby.
		/// </summary>
		public void ServerDisconnected()
		{
			ExitLobby(null, null);
		}

		/// <summary>
		/// During a switch it joins the stored table as a private game. Otherwise it joins a random
		/// room without first storing the user in Photon.
		/// </summary>
		public void ConnectedToMaster()
		{
			if (IsClickedOnSwitchTable)
			{
				GameController.Instance.JoinPrivateGame(GameSwitchTableInfo.GameType, GameSwitchTableInfo.RoomName,
																GameSwitchTableInfo.BootAmount, GameSwitchTableInfo.MaxChaal, GameSwitchTableInfo.MaxPot, GameSwitchTableInfo.TableId, GameSwitchTableInfo.TableType,
																false);
			}
			else
			{
				JoinGame(false);
			}
		}

		public void RoomJoined()
		{
			StartTeenPatti();
		}

		public void RoomCreated()
		{
		}

		/// <summary>
		/// A failed random join creates a room of the same type instead.
		/// </summary>
		public void RandomRoomJoinFailed()
		{
			JoinGame(true);
		}

		public void RoomJoinFailed()
		{
		}

		public void RoomPropertiesChanged(ExitGames.Client.Photon.Hashtable Properties)
		{
			var vstate = this.CurrentState;
			if (!(vstate is HiddenState || vstate is NextGameWaitState))
			{
				if (Properties.ContainsKey("PotValue"))
				{
					string data = Convert.ToString(Properties["PotValue"]);
				}
			}
		}

		public void OnLoginApiSuccess(PlayerDataModel PlayerData)
		{
		}

		public void PlayerConnected(PhotonPlayer Player)
		{
		}

		public void PlayerDisconnected(PhotonPlayer Player)
		{
		}

		/// <summary>
		/// The "profile" property must be a string, or the cast throws. An empty or missing profile
		/// is ignored; otherwise it is parsed and applied through UpdatePlayerData.
		/// </summary>
		public void PlayerPropertiesChanged(PhotonPlayer Player, ExitGames.Client.Photon.Hashtable Properties)
		{
			string Json = (string)Properties["profile"];
			Debug.Log(StringLoggingExtensions.Colored("player Updated Data Is::::" + Json, Colors.red));
			if (!string.IsNullOrEmpty(Json))
			{
				PlayerDataModel data = JsonUtility.FromJson<PlayerDataModel>(Json);
				UpdatePlayerData(data);
			}
		}
		#endregion

		#region OldFunctions
		/// <summary>
		/// Unseats every player. The local seat goes back to showing sit-here with its
		/// DisabledState active, other seats show invites, and each is removed from the container
		/// by global position.
		/// </summary>
		public void CustomResetController()
		{
			foreach (PlayerController p in PlayerContainer.GetAllPlayers())
			{
				p.IsPlayer = false;
				p.Hide();
				p.HidePlayerName();
				p.HidePlayerScore();
				if (p is MyPlayerController)
				{
					TableController.HideFooterView();
					p.Hide();
					p.HideInvite();
					p.HidePlayerName();
					p.HidePlayerScore();
					p.ResetPlayerImage();
					p.ShowSitHerePanel();
					p.GetComponent<DisabledState>().ActiveState();
				}
				else
				{
					p.ShowInvite();
				}
				PlayerContainer.RemovePlayer(p.GlobalPosition);
			}
		}

		/// <summary>
		/// DOMove's second argument is a duration, so speed is the tween time in seconds.
		/// </summary>
		public void SendGiftAnimation(Vector3 startPos, Vector3 endPos, float speed, Transform image)
		{
			image.position = startPos;
			image.DOMove(endPos, speed);
		}
		#endregion

		#region PayonController
		/// <summary>
		/// Right after a deal, the first call only clears IsDeductBootAmount and skips the score
		/// update; later calls set the matching seat's score from the profile, and a user with no
		/// seat is ignored.
		/// </summary>
		public void UpdatePlayerData(PlayerDataModel PlayerData)
		{
			if (!IsDeductBootAmount)
			{
				if (PlayerData != null)
				{
					PlayerController playerController = PlayerContainer.GetPlayersUsingUserId(PlayerData.UserID);
					if (playerController != null)
					{
						playerController.SetScore(Convert.ToDecimal(PlayerData.Score));
					}
				}
			}
			else
			{
				IsDeductBootAmount = false;
			}

		}
		#endregion
	}
}
