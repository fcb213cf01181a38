/*
 * Popup that lets the player join a private table by typed code or create a new one, posting
 * ShowPopup before handing either request to GameController. While enabled it listens for the
 * code-invalid notification, which posts HidePopup and shows an error line in MessageText. Closing
 * deactivates the popup and posts HideMainOverlay.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;


public class PrivateTablePopupScript : MonoBehaviour {
	/// <summary>
	/// Notification name posted elsewhere when a join code is rejected.
	/// </summary>
	public const string PRIVATE_TABLE_CODE_INVALID = "PrivateTablePopupScript.CodeInvalid";
	public Text EnterCodeText;
	public Button EnterButton;
	public Button CreateButton;
	public Button btnClose;
	public Text MessageText;
	// Use this for initialization
	void Start () {
		HideMessage ();
		btnClose.onClick.AddListener (HidePrivateTablePopup);
		EnterButton.onClick.AddListener (EnterinTable);
		CreateButton.onClick.AddListener (CreaterTable);
	}
	void OnEnable()  {
			// Added here and removed in OnDisable, so only an active popup reacts to rejected
			// codes.
			this.AddObserver(CodeInvalid, PRIVATE_TABLE_CODE_INVALID);
	}
	void OnDisable()  {
			this.RemoveObserver(CodeInvalid, PRIVATE_TABLE_CODE_INVALID);		
	}

	void CodeInvalid(object sender, object args) {
		this.PostNotification ("HidePopup");
		ShowMessage ("Entered code is not valid");
	}

	public void ShowPrivateTablePopup(){
		this.gameObject.SetActive (true);
	}
	public void HidePrivateTablePopup(){
		this.gameObject.SetActive (false);
		this.PostNotification ("HideMainOverlay");
	}
	public void EnterinTable(){
		string tablecode = EnterCodeText.text;
		// Empty input sends nothing and shows no message.
		if (tablecode != null && !tablecode.Equals (string.Empty)) {
			this.PostNotification ("ShowPopup");
			GameController.Instance.JoinPrivateTable (tablecode);
		}
	}
	public void CreaterTable(){
		this.PostNotification ("ShowPopup");
		GameController.Instance.CreatePrivateTable ();
	}

	public void ShowMessage(){		
		MessageText.gameObject.SetActive(true);
	}
	public void ShowMessage(string Message){	
		MessageText.gameObject.SetActive(true);
		MessageText.text = Message;
	}	
	public void HideMessage(){
		MessageText.gameObject.SetActive(false);
	}
}
