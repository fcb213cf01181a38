/*
 * Support popup whose close button deactivates it and posts HideMainOverlay so the shared overlay
 * hides too.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupportPopup : MonoBehaviour {
	public Button btnClose;
	public void ShowSupportPopup(){
		this.gameObject.SetActive (true);
	}
	public void HideSupportPopup(){
		this.gameObject.SetActive (false);
		this.PostNotification ("HideMainOverlay");
	}
	// Use this for initialization
	void Start () {	
			btnClose.onClick.AddListener (HideSupportPopup);
	}
}
