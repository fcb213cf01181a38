/*
 * Shows the chip transfer popup with the player's score and an amount field. It also shows error
 * text posted under validate_player_chips, the key BuddyListItemHandler.SendChips uses to refuse
 * an amount. Instance points at the last handler enabled. The Send button's listener is set by the
 * buddy row that opened the popup; this class only opens and hides the popup and swaps between the
 * entry and success views.
 */
#region NameSpace
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using JsonData;
using AssemblyCSharp;

#endregion

public class ChipsSendPopupHandler : MonoBehaviour 
{
	#region Field

	static ChipsSendPopupHandler instance = null;

	public GameObject ChipsSend_Dialog;
	public const string SET_VALIDATE_PLAYER_CHIPS = "validate_player_chips";

	public Text Text_ChipsSendMessage;
	public GameObject Success_Dialog;
	public GameObject ProgressDialog;

	public LoginOverlay ProgressDialogHandler;

	public Button Button_SendChips;
	public InputField Text_ChipsValue;

	public Button Button_Ok;
	public Button Button_Cancel;

	public Text Text_PlayerScore;
	public Text Text_ErrorLog;

	#endregion

	#region Method

	public static ChipsSendPopupHandler Instance {
		get {
			return instance;
		}
	}

	void OnEnable()
	{
		instance = this;
		
		this.AddObserver(ValidateChipsValue, SET_VALIDATE_PLAYER_CHIPS);
	}

	void OnDisable()
	{
		this.RemoveObserver(ValidateChipsValue, SET_VALIDATE_PLAYER_CHIPS);
	}

	// Use this for initialization
	void Start () 
	{
		Text_ErrorLog.gameObject.SetActive (false);

		Button_Ok.onClick.AddListener (delegate {
			HidePopup();
		});
	}


	/// <summary>
	/// Shows the send chips popup.
	/// </summary>
	public void showSendChipsPopup()
	{
		PlayerDataModel PlayerData =  PlayerConfig.GetPlayerData ();

		Text_PlayerScore.text = Convert.ToDecimal (PlayerData.Score).getCoinsInWord();

	    print(PlayerData.Difference);

		// Clearing the field means SendChips reads an empty string, which it treats as 0, until
		// the player types.
		Text_ChipsValue.text = null;
		Success_Dialog.SetActive(false);

		this.gameObject.SetActive(true);

		ChipsSend_Dialog.SetActive(true);

	}

	/// <summary>
	/// Hides the popup.
	/// </summary>
	public void HidePopup()
	{
		// Success_Dialog's parent must carry a YesNolPopupHandler, and that popup is hidden before
		// this one.
		Success_Dialog.transform.parent.gameObject.GetComponent<YesNolPopupHandler>().HidePopup ();

		this.gameObject.SetActive(false);

		ChipsSend_Dialog.SetActive(false);
	}

	/// <summary>
	/// Shows the sucess dialog.
	/// </summary>
	public void showSuccessDialog()
	{
		// Swaps the entry view for the success view and hides the progress overlay.
		ChipsSend_Dialog.SetActive(false);

		ProgressDialogHandler.HideProgress ();

		Success_Dialog.SetActive(true);
	}

	/// <summary>
	/// Shows the progress dialog.
	/// </summary>
	public void showProgressDialog()
	{
		ProgressDialogHandler.ShowProgres();
	}

	public void ValidateChipsValue (object sender,System.Object args)
	{
		string message = (string) args; 
		Text_ErrorLog.text = message;

		Text_ErrorLog.gameObject.SetActive (true);
	}

	#endregion
}
