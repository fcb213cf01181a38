/*
 * Rebuilds a list of notification rows from server data. On enable it registers for the
 * set_notification_list event and, one frame later, asks GameController for the player's
 * notification list. The event handler destroys the previous rows and instantiates one prefab per
 * entry, chosen by request type, under NotificationParent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonData;
using System.Timers;
using UnityEngine.UI;
using AssemblyCSharp;

public class NotificationHandler : MonoBehaviour
{
	public const string SET_NOTIFICATION_LIST = "set_notification_list";
	/// <summary>
	/// Static, so the count from the last received list can be read without a handler reference.
	/// </summary>
	public static int				NotificationCount = 0;
	public GameObject				MessageNotificationPrefeb;
	public GameObject				BuddyRequestPrefeb;
	public GameObject				NotificationParent;
	public GameObject				BuddyChat;
	public BuddyChatHandler			_BuddyChatHandler;
	List<GameObject>				NotificationList = new List<GameObject> ();
	public GameObject				JoinGamePrefeb;
	public GameObject				JoinGame_Popup;
	public JoinGameBuddyHandler		JoinGame_Buddy_Handler;

	private static NotificationHandler instance;
	public static NotificationHandler Instance {
		get { return instance; }
	}

	void OnEnable () {
		// The coroutine runs now only up to its first yield, so the request goes out next frame,
		// after the observer below has been registered.
		StartCoroutine (GetNotificationList ());
		this.AddObserver (SetNotificationList, SET_NOTIFICATION_LIST);
	}

	void OnDisable () {
		this.RemoveObserver (SetNotificationList, SET_NOTIFICATION_LIST);
	}

	// Use this for initialization
	void Start ()
	{
		// Instance is assigned here, in Start, which Unity calls after the first OnEnable.
		instance = this;
		_BuddyChatHandler = BuddyChat.GetComponent<BuddyChatHandler> ();
		JoinGame_Buddy_Handler = JoinGame_Popup.GetComponent<JoinGameBuddyHandler> ();
	}

	IEnumerator GetNotificationList () {
		yield return null;
		PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
		GameController.Instance.GetAddBuddyNotificationList (PlayerData.UserID, "getNotificationList");
	}

	public void ClearInstantiatedItems () {
		foreach (GameObject NotificationItem in NotificationList) {
			Destroy (NotificationItem);
		}
		// Emptying the list after destroying its items keeps those objects from being destroyed
		// again on the next rebuild.
		NotificationList.Clear ();
	}

	public void SetNotificationList (object sender, object args) {
		ClearInstantiatedItems ();
		JsonUtils.AddBuddyResponse_Array AddBuddyRes = (JsonUtils.AddBuddyResponse_Array)args;
		// This counts every entry in data, whatever its request type.
		NotificationCount = AddBuddyRes.data.Count;
		foreach (JsonUtils.AddBuddyResponse BuddyResponse in AddBuddyRes.data) {
			GameObject NotificationInstance = null;
			if (BuddyResponse.RequestType == "Buddy") {
				NotificationInstance = Instantiate (BuddyRequestPrefeb);
				NotificationInstance.GetComponent<NotificationItem_AddBuddy> ().SetItemValue (BuddyResponse);
			} else if (BuddyResponse.RequestType == "Message") {
				NotificationInstance = Instantiate (MessageNotificationPrefeb);
				NotificationInstance.GetComponent<NotificationItem_Message> ().SetItemValue (BuddyResponse);
			} else if (BuddyResponse.RequestType == "Invite") {
				NotificationInstance = Instantiate (JoinGamePrefeb);
				NotificationInstance.GetComponent<NotificationItem_JoinGame> ().SetItemValue (BuddyResponse);
			}
			// Passing false keeps the prefab's local layout values instead of preserving its world
			// position.
			NotificationInstance.transform.SetParent (NotificationParent.transform, false);
			NotificationList.Add (NotificationInstance);
		}
	}
}
