using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class InviteButtonHandler : MonoBehaviour
{
	public Button ButtonInvite;
	public PopupHandler PopHandlerInstance;
	public GameObject TextInvite;
	/// <summary>
	/// Static, so shared by every invite button; set on each click and never cleared in this class.
	/// </summary>
	public static bool IsClickOnInvite = false;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		ButtonInvite.onClick.AddListener (ShowInviteFriendPopup);
	}

	/// <summary>
	/// Shows the invite friend popup.
	/// </summary>
	void ShowInviteFriendPopup () {
		// Set before the popup opens, so the flag is already true while it shows.
		IsClickOnInvite = true;
		PopHandlerInstance.ShowInviteFriendListPopup ();
	}
}
