/*
 * Shows a yes/no dialog, a success dialog or a progress overlay through one static instance, and
 * HidePopup closes all three.
 */
using UnityEngine;
using UnityEngine.UI;


using AssemblyCSharp;


public class RemoveCancelPopupHandler : MonoBehaviour {
	/// <summary>
	/// OnEnable sets this and OnDisable leaves it set, so Instance is null before the first enable
	/// and afterwards refers to the last enabled handler.
	/// </summary>
	static RemoveCancelPopupHandler instance = null;
	public GameObject YesNo_Dialog;
	public Text Text_YesNoMessage;
	public GameObject Success_Dialog;
	public GameObject ProgressDialog;
	public LoginOverlay ProgressDialogHandler;

	public Button Button_Remove;
	public Button Button_Cancel;
	public Button Button_Ok;


	public static RemoveCancelPopupHandler Instance {
		get {
			return instance;
		}
	}
	void OnEnable () {
		instance = this;
	}

	void OnDisable () {

	}

	
	// Use this for initialization
	void Start () {
	
	}

	public void showYesNoPopup(string Message){
		Success_Dialog.SetActive (false);
		// Activating the object runs OnEnable, which also makes this handler the Instance.
		gameObject.SetActive (true);
		YesNo_Dialog.SetActive (true);
		Text_YesNoMessage.text = Message;
	}

	public void HidePopup(){
		gameObject.SetActive (false);
		YesNo_Dialog.SetActive (false);
		Success_Dialog.SetActive (false);
		ProgressDialogHandler.HideProgress ();
	}




	/// <summary>
	/// Leaves the root object's active state unchanged, so the success dialog is visible only if
	/// the popup is already active.
	/// </summary>
	public void showSuccessDialog(){
		YesNo_Dialog.SetActive (false);
		ProgressDialogHandler.HideProgress ();
		Success_Dialog.SetActive (true);
	}

	public void showProgressDialog(){
		ProgressDialogHandler.ShowProgres ();
	}

}
