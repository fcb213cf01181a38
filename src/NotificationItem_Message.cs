using UnityEngine;
using UnityEngine.UI;
using JsonData;

/// <summary>
/// A buddy's message in the notifications list: who sent it and what it says. Buddy requests and table invites
/// show the same way; the list finds each kind by its own type.
/// </summary>
public class NotificationItem_Message : MonoBehaviour
{
	public Text UserName;
	public Text Message;
	protected JsonUtils.AddBuddyResponse Notification;

	public void SetItemValue(JsonUtils.AddBuddyResponse BuddyResponse)
	{
		Notification = BuddyResponse;
		UserName.text = BuddyResponse.UserName;
		Message.text = BuddyResponse.Message;
	}
}
