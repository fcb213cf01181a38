using UnityEngine;

/// <summary>
/// The notifications popup; its NotificationHandler fetches the list when it is enabled.
/// </summary>
public class NotificationPopupHandler : MonoBehaviour
{
	public void ShowProfilePopup()
	{
		this.gameObject.SetActive(true);
	}

	public void HideProfilePopup()
	{
		this.gameObject.SetActive(false);
		this.PostNotification("HideMainOverlay");
	}
}
