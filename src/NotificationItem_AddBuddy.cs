using UnityEngine.UI;
using AssemblyCSharp;

/// <summary>
/// A buddy request in the notifications list. Accept answers it (addbuddy acceptBuddy, and event 36 to the
/// requester) and takes the row away.
/// </summary>
public class NotificationItem_AddBuddy : NotificationItem_Message
{
	public Button Button_Accept;

	void Start()
	{
		Button_Accept.onClick.AddListener(Accept);
	}

	protected virtual void Accept()
	{
		PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
		GameController.Instance.AddBuddyResponce(PlayerData.UserID, Notification.UserId, PlayerData.UserName + " accepted your buddy request.", "acceptBuddy", true);
		Destroy(gameObject);
	}
}
