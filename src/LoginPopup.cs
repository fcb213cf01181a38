/*
 * Popup for username and password entry. ShowPopup clears both fields before showing the popup,
 * and HidePopup deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginPopup : MonoBehaviour
{
	public InputField TextUserName;
	public InputField TextPassword;

	public void ShowPopup () {
		TextUserName.text = null;
		TextPassword.text = null;
		this.gameObject.SetActive (true);
	}

	public void HidePopup () {
		this.gameObject.SetActive (false);
	}
}
