using UnityEngine;
using UnityEngine.UI;
using JsonData;

/// <summary>
/// A buddy's invitation to a table in the notifications list.
/// </summary>
public class NotificationItem_JoinGame : MonoBehaviour
{
	public Text UserName;
	public Text Message;

	public void SetItemValue(JsonUtils.AddBuddyResponse BuddyResponse)
	{
		UserName.text = BuddyResponse.UserName;
		Message.text = BuddyResponse.Message;
	}
}
