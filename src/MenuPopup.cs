/*
 * Drives the in-game menu popup. Start wires each button either to hiding the popup or to posting
 * a named notification. The switch-table button first checks saved table lists to decide whether a
 * switch is possible. Lobby exit and table switch close through HidePopup, which also posts the
 * overlay-close notification, while store and settings only deactivate the popup.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

using JsonData;

using JsonFx.Json;

using System.Collections.Generic;

using System.Linq;

using AssemblyCSharp;

using SwitchTableGameInfo = JsonData.JsonUtils.SwitchTableGameInfo;

using _BotVariation = JsonData.JsonUtils._BotVariation;



public class MenuPopup : MonoBehaviour

{

	public Button CloseButton;

	public Button SwitchTableButton;

	public Button StoreButton;

	public Button SettingsButton;

	public Button ExitLobbyButton;



	public const string EXIT_LOBBY = "MenuPopup.Exit_Lobby";

	public const string SWITCH_TABLE = "MenuPopup.Switch_Table";

	//FRIEND
	public const string JOIN_BUDDY_TABLE = "MenuPopup.join_Buddy_Table";


	public const string DISABLE_SWITCH_TABLE = "MenuPopup.Disable_Switch_Table";



	private void Start()

	{

		CloseButton.onClick.AddListener(HidePopup);

		ExitLobbyButton.onClick.AddListener(() => {

			// Close Exit Confirmation Popup First

			HidePopup();

			// Exit Lobby

			this.PostNotification(EXIT_LOBBY);

		});

		// Private tables get no switch option, so the button is hidden there.
		if (GameController.Instance.TypeOfGame == GameType.PRIVATE_TABLE) {

			SwitchTableButton.gameObject.SetActive (false);

		} else {
			SwitchTableButton.gameObject.SetActive (true);
		}


		SwitchTableButton.onClick.AddListener(() => {

			HidePopup();

			// Stays empty when no switch data is saved, and then neither switch branch posts
			// anything.
			List<SwitchTableGameInfo> switchGameList = new List<SwitchTableGameInfo> ();

			string switchTableData = PlayerConfig.GetSwitchTableData ();

			if (!string.IsNullOrEmpty (switchTableData)) {
				JsonReader JsonResponse = new JsonReader ();
				switchGameList = JsonResponse.Read<List<SwitchTableGameInfo>> (switchTableData);

			}
			// The current table's data is parsed whatever the game type, but only the normal-table
			// branch reads its TableId.
			string tableData = PlayerPrefs.GetString ("Playontabledata");
			var TableDataValue =JsonUtility.FromJson<_BotVariation>(tableData);
			if (GameController.Instance.TypeOfGame == GameType.QuickPlay_TABLE) {

				// Quick play needs any saved room with a non-empty name, while the normal-table
				// case needs a room other than the one it currently sits at.
				if (switchGameList.Where (x => x.RoomName != string.Empty).Count () > 0) {
					this.PostNotification (SWITCH_TABLE);
				}
			} else if(GameController.Instance.TypeOfGame == GameType.RENRADEX_TABLE_NORMAL)
			{
				if (switchGameList.Where (x => x.RoomName != TableDataValue.TableId ).Count () > 0) {
					this.PostNotification (SWITCH_TABLE);
				}
			}else {


				// Every other game type shows the wait message instead of switching.
				TableController.Instance.ShowNextGameMessage ();
				TableController.Instance.SetWaitMessage ("No Table Found!");


			}

		});



		StoreButton.onClick.AddListener(() => {

			this.gameObject.SetActive(false);

			this.PostNotification("ShowStorePopup");

		});



		SettingsButton.onClick.AddListener(() => {

			this.gameObject.SetActive(false);

			this.PostNotification("ShowSettingPopup");

		});



	}



	public void HidePopup() {

		this.gameObject.SetActive(false);

		this.PostNotification(PopupHandler.CLOSE_OVERLAY);

	}



	/// <summary>
	/// Leaves the button visible but unclickable, unlike the private-table case in Start, which
	/// hides it.
	/// </summary>
	public void DisableSwitchTable() {

		SwitchTableButton.interactable = false;

	}

}
