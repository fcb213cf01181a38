using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The free-bonus popup: sharing the player's referral code ("RefferalCodeShare") and entering a friend's
/// code ("ShowEnterCodePopup").
/// </summary>
public class InvitePopup : MonoBehaviour
{
	public Button ShareButton;
	public Button EnterCodeButton;
	public Button btnClose;

	void Start()
	{
		ShareButton.onClick.AddListener(() => this.PostNotification(ChooseGameSceneScript.RefferalCodeShare));
		EnterCodeButton.onClick.AddListener(() => this.PostNotification(ChoosePopScript.ShowEnterCodePopup));
		btnClose.onClick.AddListener(() =>
		{
			gameObject.SetActive(false);
			this.PostNotification(ChoosePopScript.HideMainOverlay);
		});
	}
}
