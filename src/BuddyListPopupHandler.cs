/*
 * Runs the buddy popup's three tabs (add buddy, friends, blocked) and a loading text that other
 * code drives through notifications. Start opens the add-buddy tab. Each tab press hides all three
 * panels, posts SHOW_LOADING_MESSAGE (which this object answers itself while enabled), resets
 * every tab sprite to pink, then turns the chosen tab blue and shows its panel. The loading text
 * stays until a HIDE_LOADING_MESSAGE post arrives. The dealer list posts under the same two key
 * strings.
 */
#region NameSpace
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using JsonData;
using AssemblyCSharp;

#endregion

public class BuddyListPopupHandler : MonoBehaviour 
{
	#region Field

	public const string HIDE_LOADING_MESSAGE  =   "hide_loading_message";
	public const string HIDE_DIALOG = "hide_dialog";
	public const string SHOW_LOADING_MESSAGE = "show_loading_message";

	public Button ButtonClose;
	public Button Button_AddBuddyList;
	public Button Button_Friends;
	public Button Button_BlockBuddyList;

	public GameObject AddBuddyList;
	public GameObject FriendList;
	public GameObject BlockBuddyList;

	public Text LoadingMessage;
	#endregion

	#region Method

	void OnEnable()
	{
		this.AddObserver(HideLoadingMessage, HIDE_LOADING_MESSAGE);
		this.AddObserver(HideDialogLayer, HIDE_DIALOG);
		this.AddObserver(ShowLoadingMessage, SHOW_LOADING_MESSAGE);
	}

	void OnDisable()
	{
		this.RemoveObserver(HideDialogLayer, HIDE_DIALOG);
		this.RemoveObserver(HideLoadingMessage, HIDE_LOADING_MESSAGE);
		this.RemoveObserver(ShowLoadingMessage, SHOW_LOADING_MESSAGE);
	}

	void Start () 
	{
		ButtonClose.onClick.AddListener (delegate {
			HideNotificationPopup ();
		});
	

		Tab_EnablePanel (true, false,false);

		Button_AddBuddyList.onClick.AddListener (delegate {

			Tab_EnablePanel (true, false,false);

		});

		Button_Friends.onClick.AddListener (delegate {

			Tab_EnablePanel (false, true,false);

		});


		Button_BlockBuddyList.onClick.AddListener (delegate {

			Tab_EnablePanel (false, false,true);

		});
	}


	public void ShowProfilePopup()  
	{
		this.gameObject.SetActive (true);
	}

	/// <summary>
	/// Closing clears the static invite flag first, so rows filled later leave invite mode. It then
	/// hides the popup, asks the main overlay to hide, and requests a fresh notification count.
	/// </summary>
	public void HideNotificationPopup()
	{
		InviteButtonHandler.IsClickOnInvite = false;

		if (this.gameObject != null) 
		{
			this.gameObject.SetActive (false);
		}

		this.PostNotification("HideMainOverlay");
		GameController.Instance.GetNotificationCount ();
	}

	/// <summary>
	/// Tabs the enable panel.
	/// </summary>
	/// <param name="IsEnable_BuddyList">If set to <c>true</c> is enable buddy list.</param>
	/// <param name="IsEnable_FriendList">If set to <c>true</c> is enable friend list.</param>
	/// <param name="IsEnable_BlockBuddyList">If set to <c>true</c> is enable block buddy list.</param>
	void Tab_EnablePanel(bool IsEnable_BuddyList, bool IsEnable_FriendList, bool IsEnable_BlockBuddyList)
	{
		FriendList.SetActive (false);
		AddBuddyList.SetActive (false);
		BlockBuddyList.SetActive (false);
		this.PostNotification (SHOW_LOADING_MESSAGE, "Please Wait Data Loading...");

		Button_Friends.GetComponent<Image> ().sprite = Resources.Load<Sprite>("game_play_design/tab_bg_pink_L");
		Button_AddBuddyList.GetComponent<Image> ().sprite = Resources.Load<Sprite>("game_play_design/tab_bg_pink_M");
		Button_BlockBuddyList.GetComponent<Image> ().sprite = Resources.Load<Sprite>("game_play_design/tab_bg_pink_R");


		// If more than one flag is true, friends wins over add buddy, and add buddy wins over
		// blocked. With all three false, every panel stays hidden and every tab stays pink.
		if (IsEnable_FriendList) {

			Button_Friends.GetComponent<Image> ().sprite = Resources.Load<Sprite>("game_play_design/tab_bg_blue_L");
			FriendList.SetActive (true);
		} 
		else if(IsEnable_BuddyList) {

			Button_AddBuddyList.GetComponent<Image> ().sprite = Resources.Load<Sprite>("game_play_design/tab_bg_blue_M");
			AddBuddyList.SetActive (true);
		}
		else if(IsEnable_BlockBuddyList){

			Button_BlockBuddyList.GetComponent<Image> ().sprite = Resources.Load<Sprite>("game_play_design/tab_bg_blue_R");
			BlockBuddyList.SetActive (true);
		}
	}

	public void HideLoadingMessage (object sender,System.Object args)
	{
		LoadingMessage.gameObject.SetActive (false);
	}

	/// <summary>
	/// Unlike HideNotificationPopup, this keeps the invite flag and does not request a notification
	/// count.
	/// </summary>
	public void HideDialogLayer (object sender,System.Object args)
	{
		if (this.gameObject != null) 
		{
			this.gameObject.SetActive (false);
		}

		this.PostNotification("HideMainOverlay");
	}

	public void ShowLoadingMessage	(object sender,System.Object args)
	{
		// The payload must be a string. The text stays shown until HideLoadingMessage runs.
		string message = (string) args; 
		LoadingMessage.text = message;
		LoadingMessage.gameObject.SetActive (true);
	}
	#endregion
}
