/*
 * Shows one buddy as a row of the buddy list and sends the requests behind its buttons: chat
 * messages, chip transfers, invites, removal, and a lookup of the table the buddy is playing at.
 * Requests go out through GameController. Replies come back as notifications that every enabled
 * row hears. For that reason the join, send-chips and delete handlers first store this row in
 * GameController.Instance.currentBuddyListItem, and the reply handlers and shared popup buttons
 * act through that field. SetItemValue must run before any button is used, because every request
 * reads the buddy held in the BuddyList field.
 */
#region NameSpace
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JsonData;
using static JsonData.JsonUtils;
using UnityEngine.Events;
using System.Linq;
using AssemblyCSharp;

#endregion


/// <summary>
/// One row of the buddy list. It shows the buddy's profile and online state and wires this row's
/// buttons. Its Start also adds listeners to the shared remove, chip-send and join popups; a press of
/// its send-chips or delete button makes it the one row that the shared Send or Remove button acts for.
/// </summary>
public class BuddyListItemHandler : MonoBehaviour 
{
	#region Field

	public const string REMOVE_BUDDY_SUCCESS  =   "remove_buddy_success";
	public const string CHIPS_SEND_SUCCESS_ON_BUDDY = "chips_send_success_on_buddy";
	public const string BUDDY_GAME_TABLE_INFO_ON_BUDDY = "buddy_game_table_info_on_buddy";

	/// <summary>
	/// Raw online flag copied from the buddy data. Only the exact text "True" counts as online, so
	/// the default "false" and any other value mean offline.
	/// </summary>
	private string IsOnlinePlayer = "false";
	/// <summary>
	/// Shared by all rows. SetIsOnline_OR_Offline adds one for each call made with an online buddy.
	/// </summary>
	public static int OnlinePlayerCount = 0;

    #region "Buddy Profile Contain"
    [Header("Buddy Profile Contain")]
    public Image Player_Photo;
	public Text Player_Name;
	public Text Player_Level;
	public Text Player_Score;

	public GameObject IsOnline_GameObject;
	public GameObject IsOffline_GameObject;

    #endregion

    #region "Buddy Profile Action"
    [Header("Buddy Profile Action")]
    public Button Button_JoinGame;
	public Button Button_Message;
	public Button Button_SendChips;
	public Button Button_Invite;
	public Button Button_DeleteBuddy;

	/// <summary>
	/// Set to true by RemoveBuddy. It is static, so all rows share it.
	/// </summary>
	public static bool IsClickOnDeleteBuddyButton;
	public GameObject ProgressDialog;
	#endregion

	/// <summary>
	/// Amount parsed from the send-chips input by SendChips. The confirm callback reads this field
	/// when Yes is pressed and sends it as a string.
	/// </summary>
	decimal TransferChips;

	/// <summary>
	/// Buddy shown by this row, set in SetItemValue and null until then.
	/// </summary>
	BuddyList BuddyList;

	#endregion

	#region Method

	/// <summary>
	/// Every enabled row subscribes, so a broadcast of any of these keys reaches all rows at once;
	/// the table info is taken up by the row whose join button was pressed.
	/// </summary>
	void OnEnable()
	{
		this.AddObserver(RemoveBuddySuccess, REMOVE_BUDDY_SUCCESS);
		this.AddObserver(ChipsSendSuccess, CHIPS_SEND_SUCCESS_ON_BUDDY);
		this.AddObserver(SetBuddyPlayedGameInfo, BUDDY_GAME_TABLE_INFO_ON_BUDDY);
	}

	void OnDisable()
	{
		this.RemoveObserver(RemoveBuddySuccess, REMOVE_BUDDY_SUCCESS);
		this.RemoveObserver(ChipsSendSuccess, CHIPS_SEND_SUCCESS_ON_BUDDY);
		this.RemoveObserver(SetBuddyPlayedGameInfo, BUDDY_GAME_TABLE_INFO_ON_BUDDY);
	}

	void Start () 
	{
		Button_JoinGame.onClick.AddListener (delegate {
			// The table info reply reaches every row; only this one answers it.
			GameController.Instance.currentBuddyListItem = this;
			GetBuddyPlayedGameInfo();
		});

		// The chat popup calls SendMessage back with the typed text. The current row is not
		// changed, because SendMessage uses this row's own buddy.
		Button_Message.onClick.AddListener (delegate {
			BuddyListHandler.Instance.buddy_chathandler.showChatPopup(SendMessage);	
		});

		Button_SendChips.onClick.AddListener (delegate {
			BuddyListHandler.Instance.chips_send_popuphandler.showSendChipsPopup();
			GameController.Instance.currentBuddyListItem = this;
			// Clearing first leaves only this row's SendChips on the shared button, so a press
			// sends to the last row whose send-chips button was used.
			BuddyListHandler.Instance.chips_send_popuphandler.Button_SendChips.onClick.RemoveAllListeners ();
			BuddyListHandler.Instance.chips_send_popuphandler.Button_SendChips.onClick.AddListener (SendChips);
		});

		Button_Invite.onClick.AddListener (delegate {

			// Disabling the Button component stops further presses, and RequestSent leaves it
			// disabled after the progress dialog closes.
			Button_Invite.enabled  = false;

			ProgressDialog.SetActive(true);
			InviteFriend();
		});

		Button_DeleteBuddy.onClick.AddListener (delegate {
			GameController.Instance.currentBuddyListItem = this;
			// Same replacement as for send chips: the shared Remove button runs only the
			// RemoveBuddy of the last row pressed.
			BuddyListHandler.Instance.remove_cancel_popuphandler.Button_Remove.onClick.RemoveAllListeners ();
			BuddyListHandler.Instance.remove_cancel_popuphandler.Button_Remove.onClick.AddListener (RemoveBuddy);

			BuddyListHandler.Instance.remove_cancel_popuphandler.showYesNoPopup(string.Format("Are you want to remove {0} from buddy?", GameController.Instance.currentBuddyListItem.BuddyList.BuddyName)); 	
		});

		// Every row adds its listeners to these same shared buttons; they only close the popups.
		BuddyListHandler.Instance.remove_cancel_popuphandler.Button_Cancel.onClick.AddListener (delegate {
			BuddyListHandler.Instance.remove_cancel_popuphandler.HidePopup();
		});

		BuddyListHandler.Instance.remove_cancel_popuphandler.Button_Ok.onClick.AddListener (delegate {
			BuddyListHandler.Instance.remove_cancel_popuphandler.HidePopup();
		});

		BuddyListHandler.Instance.chips_send_popuphandler.Button_Cancel.onClick.AddListener (delegate {
			BuddyListHandler.Instance.chips_send_popuphandler.HidePopup();
		});

		BuddyListHandler.Instance.chips_send_popuphandler.Button_Ok.onClick.AddListener (delegate {
			BuddyListHandler.Instance.chips_send_popuphandler.HidePopup();
		});

		BuddyListHandler.Instance.JoinGame_Buddy_Handler.Button_Ok.onClick.AddListener (delegate {
			BuddyListHandler.Instance.chips_send_popuphandler.HidePopup();
		});

	}


	//SEND MESSAGE 
	void SendMessage(string Message)
	{
		PlayerDataModel PlayerData =  PlayerConfig.GetPlayerData ();

		// Built with type and action "Message" and an empty table name; the sender is the local
		// player and the receiver is this row's buddy.
		AddBuddyRequest messageObj = new AddBuddyRequest ();

		messageObj.UserID = PlayerData.UserID;
		messageObj.BuddyID = BuddyList.BuddyID;
		messageObj.Message = Message;
        messageObj.RequestType = "Message";
		messageObj.Action = "Message";
        messageObj.TableName = string.Empty;

		GameController.Instance.AddBuddyRequest (messageObj);

		Debug.Log (string.Format("Message Data:::::::SenderID::{0}::::::ReceiverID:::::{1}::::::Message:::::{2}",  messageObj.UserID, messageObj.BuddyID, messageObj.Message));
	}

	/// <summary>
	/// Runs from the shared popup's Send button. An empty input counts as 0. The amount must be
	/// strictly above 1000 and no more than the player's score; otherwise the reason is posted
	/// under validate_player_chips for the popup to show. Example: with a score of 5000, an input
	/// of 1000 is refused as too small, 6000 is refused as too many, and 2500 opens a Yes/No
	/// confirmation.
	/// </summary>
	void SendChips ()
	{
		PlayerDataModel PlayerData =  PlayerConfig.GetPlayerData ();

		decimal PlayerChips =	Convert.ToDecimal(PlayerData.Score);
	
		if (string.IsNullOrEmpty (BuddyListHandler.Instance.chips_send_popuphandler.Text_ChipsValue.text)) {
			TransferChips = 0;
		} else {
			TransferChips = Convert.ToDecimal(BuddyListHandler.Instance.chips_send_popuphandler.Text_ChipsValue.text);
		}

		bool IsPlayerOnline = false;
		if (IsOnlinePlayer == "True") {
			IsPlayerOnline = true;
		} else {
			IsPlayerOnline = false;
		}

		if (TransferChips > 1000) {

			if (TransferChips > PlayerChips) {
				this.PostNotification ("validate_player_chips", "You don't have enough chips to transfer. Please buy some chips");
			} else {
				BuddyListHandler.Instance.yes_no_popuphandler.showYesNoPopup ("Chips Transfer", "Are you sure you want to send " + TransferChips.getCoinsInWord() + " Chips to " + GameController.Instance.currentBuddyListItem.BuddyList.BuddyName + "?", delegate {

					// The transfer runs only in these two scenes. In choose_scene it passes the
					// buddy's online state, in TeenPattiGamePlay it always passes true, and in any
					// other scene pressing Yes sends nothing.
					if(Application.loadedLevelName == "choose_scene"){
						GameController.Instance.TransferChips(PlayerData.UserID, GameController.Instance.currentBuddyListItem.BuddyList.BuddyID, TransferChips.ToString(), "insert", IsPlayerOnline);
					}
					else if(Application.loadedLevelName == "TeenPattiGamePlay"){
						GameController.Instance.TransferChips(PlayerData.UserID, GameController.Instance.currentBuddyListItem.BuddyList.BuddyID, TransferChips.ToString(), "insert", true);
                    }

                }, delegate {
					Debug.Log("Chips Send Decline By User!");
				});
			}
		} 
		else {
			this.PostNotification ("validate_player_chips", "Transfer chips must be grater to 1000!");
		}

	}


	/// <summary>
	/// Answers the chips-send success broadcast. Every enabled row receives it, and each one opens
	/// the same shared success dialog.
	/// </summary>
	public void ChipsSendSuccess (object sender,System.Object args)	
	{
		BuddyListHandler.Instance.yes_no_popuphandler.showSuccessDialog ();
	}

	/// <summary>
	/// Sets the item value.
	/// </summary>
	/// <param name="_BuddyList">Buddy list.</param>
	public void SetItemValue(BuddyList _BuddyList)
	{
		// Stored first so the request methods can read the buddy's ID. The photo loads in a
		// coroutine on this row, so it continues only while the row stays active.
		BuddyList = _BuddyList;

		StartCoroutine(CommonUtils.SetImageFromURL (_BuddyList.BuddyImageURL, Player_Photo));
		Player_Name.text = _BuddyList.BuddyName;
		Player_Level.text = "Level :" + _BuddyList.Level;
		// The score text is parsed as a decimal before getCoinsInWord shortens it to words.
		Player_Score.text = "Chips :" + Convert.ToDecimal(_BuddyList.Score).getCoinsInWord();

		IsOnlinePlayer = _BuddyList.IsOnline;

		if (IsOnlinePlayer == "True") {
			SetIsOnline_OR_Offline (true);

		} else {
			SetIsOnline_OR_Offline (false);
		}
	}

	/// <summary>
	/// Sets the is online_ O r_ offline.
	/// </summary>
	/// <param name="IsOnline">If set to <c>true</c> is online.</param>
	void SetIsOnline_OR_Offline(bool IsOnline)
	{
		// Invite mode comes from the static InviteButtonHandler.IsClickOnInvite flag, so every row
		// filled while it is set shows only the invite button.
		Enable_Buttons (IsOnline, InviteButtonHandler.IsClickOnInvite);

		if (IsOnline) {

			OnlinePlayerCount++;
			IsOnline_GameObject.SetActive (true);
			IsOffline_GameObject.SetActive (false);

		} else {
			IsOnline_GameObject.SetActive (false);
			IsOffline_GameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Enable_s the buttons.
	/// </summary>
	/// <param name="IsOnline">If set to <c>true</c> is online.</param>
	/// <param name="IsInvite">If set to <c>true</c> is invite.</param>
	void Enable_Buttons(bool IsOnline, bool IsInvite){

		// Normal mode shows join and message only for online buddies, shows send chips for
		// everyone, and hides invite. The delete button is set only in invite mode, so otherwise
		// it keeps its state from the prefab or an earlier call.
		Button_JoinGame.gameObject.SetActive (IsOnline);
		Button_Message.gameObject.SetActive (IsOnline);
		Button_SendChips.gameObject.SetActive (true);
		Button_Invite.gameObject.SetActive (false);

		// Invite mode overrides the lines above so that only the invite button stays visible.
		if (IsInvite) {
			Button_JoinGame.gameObject.SetActive (!IsInvite);
			Button_Message.gameObject.SetActive (!IsInvite);
			Button_SendChips.gameObject.SetActive (!IsInvite);
			Button_DeleteBuddy.gameObject.SetActive (!IsInvite);
			Button_Invite.gameObject.SetActive (IsInvite);
		}
	}

	/// <summary>
	/// Runs from the shared Remove button. It acts on the buddy of currentBuddyListItem, which the
	/// delete button set to this row. It sends a removeBuddy response carrying a message built from
	/// the player's user name.
	/// </summary>
	public void RemoveBuddy()
	{
		IsClickOnDeleteBuddyButton = true;

		BuddyListHandler.Instance.remove_cancel_popuphandler.ProgressDialogHandler.ShowProgres ();

		PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
		string message = PlayerData.UserName + " Removed You from Buddy List.";

		GameController.Instance.AddBuddyResponce (PlayerData.UserID, GameController.Instance.currentBuddyListItem.BuddyList.BuddyID, message, "removeBuddy", true);
	}

	public void RemoveBuddySuccess (object sender,System.Object args)	
	{
		BuddyListHandler.Instance.remove_cancel_popuphandler.showSuccessDialog ();
	}

	/// <summary>
	/// Asks for the table the buddy is at, using action buddygameinfo. The answer arrives as a
	/// BUDDY_GAME_TABLE_INFO_ON_BUDDY broadcast handled by SetBuddyPlayedGameInfo.
	/// </summary>
	public void GetBuddyPlayedGameInfo()
	{
		PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

		AddBuddyRequest BuddyModel = new AddBuddyRequest();

		BuddyModel.UserID = PlayerData.UserID;
		BuddyModel.BuddyID = BuddyList.BuddyID;
		BuddyModel.Message = "Get Buddy Game Table Info";
        BuddyModel.RequestType = "Buddy";
		BuddyModel.Action = "buddygameinfo";
        BuddyModel.TableName = string.Empty;

		GameController.Instance.GetBuddyGameInfo (BuddyModel);
	}

	public void SetBuddyPlayedGameInfo (object sender,System.Object args)	
	{
		BuddyGameTableInfo TableInfoModel = (BuddyGameTableInfo) args;
		// Every row hears the reply; only the row stored by its join button continues.
		if (GameController.Instance.currentBuddyListItem != this) return;

		PlayerDataModel PlayerData =  PlayerConfig.GetPlayerData ();

		// A null payload only logs. Otherwise the join popup opens, and on Yes the player's score
		// is compared with the table's boot amount. For example, a score of 500 against a boot of
		// 1000 shows the not-enough-chips dialog, while 1000 against 1000 joins.
		if (TableInfoModel != null) {

			JoinGameBuddyHandler.IsInvitedPlayer = false;

			BuddyListHandler.Instance.JoinGame_Buddy_Handler.ShowJoinGamePopup(TableInfoModel, BuddyList.BuddyName, delegate{
				
				decimal PlayerChips =	Convert.ToDecimal(PlayerData.Score);
				decimal BootAmount =	Convert.ToDecimal(TableInfoModel.BootAmt);
				if (PlayerChips < BootAmount)
				{
					BuddyListHandler.Instance.JoinGame_Buddy_Handler.ShowInfoDialog("You don't have enough chips to play game. Please buy some chips");
				}else{
					GameController.Instance.JoinBuddyGame(TableInfoModel);
				}

			}, delegate {
				
				Debug.Log ("Player Click On No Button!");

			});
		}
		else {
			Debug.Log("SetBuddyPlayedGameInfo JSON Data:::::" + args);
		}
	}


	#region Invite Friend

	/// <summary>
	/// Sends an Invite request for the current room, flagged fast when the game speed mode is FAST.
	/// It then starts RequestSent to close the progress dialog that the invite button opened.
	/// </summary>
	void InviteFriend()
	{
		PlayerDataModel PlayerData =  PlayerConfig.GetPlayerData ();

		AddBuddyRequest InviteObj = new AddBuddyRequest ();

		InviteObj.UserID = PlayerData.UserID;
		InviteObj.BuddyID = BuddyList.BuddyID;
        InviteObj.Message = PlayerData.FirstName + " Invited you on his Private Table";
        InviteObj.RequestType = "Invite";
		InviteObj.Action = "Invite";
		InviteObj.TableName = GameController.Instance.RoomName;

		if (GameController.Instance.ModeOfSpeed == GameSpeedMode.FAST) {
			InviteObj.IsGameFast = true;
		} else {
			InviteObj.IsGameFast = false;
		}

		GameController.Instance.AddBuddyRequest (InviteObj);

		Debug.Log (string.Format("Invite Data:::::::SenderID::{0}::::::ReceiverID:::::{1}::::::InviteMessage:::::{2}",  InviteObj.UserID, InviteObj.BuddyID, InviteObj.Message));

		StartCoroutine (RequestSent());
	}

	IEnumerator RequestSent()
	{
		// After a fixed one-second wait that does not wait for any reply, the progress dialog
		// closes and the button is tinted blue while staying disabled.
		yield return new WaitForSeconds(1.0f);

		ProgressDialog.SetActive (false);
		Button_Invite.enabled  = false;

		Button_Invite.GetComponent<Image> ().color = Color.blue;
	}

	#endregion
		
	#endregion
}
