/*
 * Drives a buddy join-game popup that holds two child panels, a join prompt and an info message.
 * ShowJoinGamePopup fills the prompt from the table model and stores the accept and decline
 * callbacks, which the Yes and No buttons invoke later. Ok and HidePopup close everything,
 * including the progress overlay. The static instance is set on enable, so Instance stays null
 * until the object has been enabled once.
 */
using UnityEngine;
using UnityEngine.UI;
using JsonData;
using AssemblyCSharp;
using System;
public class JoinGameBuddyHandler : MonoBehaviour
{
	public GameObject JoinGame_Dialog;
	public GameObject Info_Dialog;
	public Text Text_TableInfo_Title;
	public Text Text_TableInfo_Detail;
	public GameObject ProgressDialog;
	public LoginOverlay ProgressDialogHandler;
	public Button Button_Yes;
	public Button Button_No;
	public Button Button_Ok;
	/// <summary>
	/// Static and true at start; a private-table lobby gets the decline-only message only when this
	/// is false.
	/// </summary>
	public static bool IsInvitedPlayer = true;
	/// <summary>
	/// Stored by ShowJoinGamePopup. Yes and No invoke whichever pair the most recent call stored.
	/// </summary>
	Action JoinGame_Yes;
	Action JoinGame_No;

	private static JoinGameBuddyHandler instance;
	public static JoinGameBuddyHandler Instance {
		get { return instance; }
	}

	void OnEnable () {
		instance = this;
	}

	void OnDisable () {
		
	}

	// Use this for initialization
	void Start ()
	{
		// No runs its stored callback first, then closes the popup; Yes closes it first, so that its callback can
		// open the info dialog (too few chips) on it.
		Button_Yes.onClick.AddListener (() => {
			HidePopup ();
			JoinGame_Yes ();
		});
		Button_No.onClick.AddListener (() => {
			JoinGame_No ();
			HidePopup ();
		});
		Button_Ok.onClick.AddListener (() => {
			HidePopup ();
		});
	}

	/// <summary>
	/// Shows the popup.
	/// </summary>
	public void ShowJoinGamePopup (JsonUtils.BuddyGameTableInfo TableInfoModel, string PlayerName, Action _Accept_Join_Game, Action _Decline_Join_Game, String GameTableName = null) {
		Info_Dialog.SetActive (false);
		this.gameObject.SetActive (true);
		JoinGame_Dialog.SetActive (true);
		string TableInfo = string.Empty;
		// Alignment, Yes visibility and the No label are reset on each call because the
		// private-table branch changes them and the object is reused.
		Text_TableInfo_Detail.alignment = TextAnchor.UpperLeft;
		Button_Yes.gameObject.SetActive (true);
		Button_No.transform.GetChild (0).GetComponent<Text>().text = "No";
		if (TableInfoModel.lobbyName == "private_table" && !IsInvitedPlayer) {
			string TextTitle = "";
			TableInfo = string.Format ("Your Buddy {0} Playing On Private Table.\n you can only play when you are invited by your buddy.", PlayerName);
			if (GameTableName == null) {
				GameTableName = TableInfoModel.TableName;
			}

			Text_TableInfo_Title.text = TextTitle;
			Text_TableInfo_Detail.text = TableInfo;
			Text_TableInfo_Detail.alignment = TextAnchor.MiddleCenter;
			Button_Yes.gameObject.SetActive (false);
			// With Yes hidden, the relabelled No button is the only way out, so the decline
			// callback runs when the message is dismissed.
			Button_No.transform.GetChild (0).GetComponent<Text>().text = "Ok";
			JoinGame_Yes = _Accept_Join_Game;
			JoinGame_No = _Decline_Join_Game;
		} else {
			string TextTitle = string.Format ("Would You Like To Play Game With Your Buddy {0}", PlayerName);
			if (GameTableName == null) {
				GameTableName = TableInfoModel.TableName;
			}
			// For a table named T with boot 100, this gives lines such as "Table Name : T" and
			// "Boot Amount : 100".
			TableInfo = string.Format ("Table Info \nTable Name : {0} \nBoot Amount : {1} \nMax Bet : {2} \nPot Limit : {3}", GameTableName, TableInfoModel.BootAmt, TableInfoModel.MaxBet, TableInfoModel.PotLimit);
			Text_TableInfo_Title.text = TextTitle;
			Text_TableInfo_Detail.text = TableInfo;
			JoinGame_Yes = _Accept_Join_Game;
			JoinGame_No = _Decline_Join_Game;
		}
	}

	public void HidePopup () {
		Info_Dialog.SetActive (false);
		this.gameObject.SetActive (false);
		JoinGame_Dialog.SetActive (false);
		// This also hides the progress overlay, so a pending spinner does not stay up once the
		// popup closes.
		ProgressDialogHandler.HideProgress ();
	}

	public void ShowInfoDialog (string Message) {
		this.gameObject.SetActive (true);
		JoinGame_Dialog.SetActive (false);
		ProgressDialogHandler.HideProgress ();
		// Keeps the outer object active but swaps the join panel for the info panel.
		Info_Dialog.GetComponent<InfoPopup_Handler> ().ShowInfoPopup (Message);
	}

	public void showProgressDialog () {
		ProgressDialogHandler.ShowProgres ();
	}
}
