/*
 * Runs the popup that shows another player's profile. SetPlayerProfile stores the viewed player,
 * fills name, ID, score and photo at once, and asks GameController for statistics. Those
 * statistics arrive later as a "PlayerStaticsData" notification, which fills the counters and
 * best-hand cards and picks the buddy and block buttons. A "SetPlayerMessage" notification only
 * stores response text in message, which setButtons reads to choose between Add, Remove or a
 * status label before clearing it. Buddy and block actions send requests through GameController
 * for the viewed user and switch the buttons right after sending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using AssemblyCSharp;
using JsonData;

public class PlayerProfileHandler : MonoBehaviour {
    public const string _PlayerStaticsData = "PlayerStaticsData";
	public const string _ShowPlayerProfile = "ShowPlayerProfile";
    public const string _SetPlayerMessage = "SetPlayerMessage";
    /// <summary>
    /// Null until Start has run on this component, because Start is where instance is assigned.
    /// </summary>
    public static PlayerProfileHandler Instance{
        get{
            return instance;
        }
    }

    static PlayerProfileHandler instance = null;

	[Header("Buttons")]
	public Button Button_Close;
	public Button Button_AddBuddy;
    public Button Button_RemoveBuddy;

    public Text buddyDetailmsg;

    public Button Button_Block;
	public Button Button_UnBlock;
	public Button Button_ReportUser;
	public Button Button_SendMessage;
    public GameObject Button_Buddy_IsBuddy;
    public GameObject Button_Buddy_IsBlocked;
    public GameObject buddyChatPopup;

    [Header("Text")]
	public Text Text_PlayerName;
	public Text Text_PlayerID ;
	public Text Text_PlayerScore;
	public Text Text_PlayerGems;
	public Text Text_PlayedGame;
	public Text Text_WonGame;
	public Text Text_HighestChipsWon;
	public Text Text_BigestChipsWon;
	public Text Text_PlayerLevel;
	public Text Text_PlayerFriends;

	[Header("GameOBjects")]
	public GameObject BestHand;

	[Header("PlayerPhoto")]
	public Image Image_PlayerPhoto;

	/// <summary>
	/// The viewed player, replaced by SetPlayerProfile; SendMessage takes the recipient's UserID
	/// from it.
	/// </summary>
	PlayerDataModel PlayerData = new PlayerDataModel();
    /// <summary>
    /// Holds the same ID as PlayerData.UserID, set in SetPlayerProfile; every buddy and block
    /// request targets it.
    /// </summary>
    string BuddyUserID;
	/// <summary>
	/// Last response text, written by the statistics handler or by SetRespectiveButton; setButtons
	/// matches on it and then resets it to empty.
	/// </summary>
	public string message = string.Empty;

	/// <summary>
	/// HideProfilePopup deactivates this object, so these observers are removed while the popup is
	/// hidden and added again when it is shown.
	/// </summary>
	void OnEnable()
    {
        this.AddObserver(GetPlayerStaticsData, PlayerProfileHandler._PlayerStaticsData);
        this.AddObserver(SetRespectiveButton, _SetPlayerMessage);
        Debug.Log("Player Profile Handler :::::::::::::::::::::OnEnable()");
    }

    void OnDisable()
    {
        this.RemoveObserver(GetPlayerStaticsData, PlayerProfileHandler._PlayerStaticsData);
        this.RemoveObserver(SetRespectiveButton, _SetPlayerMessage);
        Debug.Log("Player Profile Handler :::::::::::::::::::::OnDisable()");
    }

	// Use this for initialization
	void Start () {
        instance = this;
		// Set On Click Event Listners

		Button_Close.onClick.AddListener (HideProfilePopup);
		Button_AddBuddy.onClick.AddListener (AddBuddyRequest);
        Button_RemoveBuddy.onClick.AddListener(RemoveBuddyRequest);
        Button_Block.onClick.AddListener (BlockBuddyRequest);
		Button_UnBlock.onClick.AddListener (UnBlockBuddyRequest);
		// The chat popup calls SendMessage with the typed text as its callback.
		Button_SendMessage.onClick.AddListener (delegate {
            buddyChatPopup.GetComponent<BuddyChatHandler>().showChatPopup(SendMessage, null);
        });
	}
	
    public void ShowProfilePopup(){
        this.gameObject.SetActive(true);
    }

	public void HideProfilePopup(){
        this.gameObject.SetActive(false);
		this.PostNotification ("HideMainOverlay");
	}

	public void ShowOverlay()
	{
		this.PostNotification (PopupHandler.SHOW_OVERLAY);
	}

	/// <param name="Message">Message.</param>
	void SendMessage(string Message)
	{
		// The event goes to every client in the room, this one included, as reliable event code 72
		// carrying a JSON PrivateMsg with the viewed player's ID and position 0. The sender's own
		// chat view is then updated locally through TableController.
		RaiseEventOptions raiseEventOptions = new RaiseEventOptions
		{
			Receivers = ReceiverGroup.All
		};

		JsonUtils.PrivateMsg pm1 = new JsonUtils.PrivateMsg ();
		pm1.UserId = PlayerData.UserID;
		pm1.Position = 0;
		pm1.Message = Message;

		JsonFx.Json.JsonWriter jsonWriter = new JsonFx.Json.JsonWriter ();
		string jsonString = jsonWriter.Write (pm1);
		VLog.d(GetType().Name.Colored(Colors.darkblue)+":::::ChangeDealer::::::::::::PhotonEventCodes.PRIVATE_MESSAGE::::::::::".Colored(Colors.blue) +"\n" + jsonString);
		PhotonNetwork.RaiseEvent(72, jsonString,true,raiseEventOptions);

		//send message on gui that is ur chat
		TableController.Instance.ShowPrivateMessage (0, Message);
	}

    public void SetPlayerProfile(PlayerDataModel PlayerData)
    {
        this.PlayerData = PlayerData;

        // Statistics are only requested here; the other profile fields are not reset, so they keep
        // the previous player's values until the PlayerStaticsData reply is handled.
        GameController.Instance.GetPlayerStatics(PlayerData.UserID);

        // The parent is activated too, but HideProfilePopup only deactivates this object, so the
        // parent stays active after closing.
        this.gameObject.transform.parent.gameObject.SetActive (true);
		this.ShowProfilePopup ();


        Text_PlayerScore.text = PlayerData.Score;
		// Load Player Image from server via URL
		StartCoroutine (CommonUtils.SetImageFromURL (PlayerData.ProfilePicUrl, Image_PlayerPhoto, false, null));

		Text_PlayerName.text = PlayerData.UserName;
		Text_PlayerID.text = "User ID : " + PlayerData.UserID;
        BuddyUserID = PlayerData.UserID;
    }

	/// <summary>
	/// Gets the player statics data.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Arguments.</param>
	void GetPlayerStaticsData(System.Object sender, System.Object args)
	{
		// A payload of any other type throws InvalidCastException here.
		JsonUtils.PlayerStatics myStats = (JsonUtils.PlayerStatics)args;
		SetProfileStaticsData (myStats);
	}
	/// <summary>
	/// Sets the profile statics data.
	/// </summary>
	/// <param name="myStatics">My statics.</param>
	void SetProfileStaticsData(JsonUtils.PlayerStatics myStatics)
	{
		if (myStatics != null) {
			Text_PlayedGame.text = myStatics.TotalGamePlayed;
			Text_WonGame.text = myStatics.TotalGameWin;
			Text_BigestChipsWon.text = myStatics.BiggestWinCoin;
			Text_HighestChipsWon.text = myStatics.HeigstWinCoin;
			Text_PlayerLevel.text = "Level " + myStatics.Level;
			Text_PlayerGems.text = myStatics.Diamond;
			Text_PlayerFriends.text = "Friends: " + myStatics.Friends;
			// Kept so that setButtons, reached through SetAddBuddyButton_IsBuddy below, can choose
			// the buddy buttons from this text.
			message = myStatics.ResponseMessage;
			// Card names are assigned to BestHand's children in child order, one per child, and
			// loaded from Resources "cards/<name>"; children past the list's end (all of them when
			// no best hand is recorded) keep their sprite.
			List<string> cardList = myStatics.BestHand.SplitCommaSapratedValue ();
			int i = 0;
			foreach (Transform itemCard in BestHand.transform) {
				if (i < cardList.Count)
					itemCard.GetComponent<Image>().sprite = Resources.Load<Sprite> ("cards/" + cardList [i++]);
			}


			SetAddBuddyButton_IsBuddy (myStatics.IsBuddy,myStatics.IsBlocked,myStatics.IsOpponentBlocked,myStatics.ResponseMessage,myStatics.UserId);
			// SetAddBuddyButton_IsBuddy has already hidden both block buttons for user "1", and
			// this check keeps them hidden.
			if (myStatics.UserId != "1") SetBlockButtonEnable (myStatics.IsBlocked);

		} else {
			Debug.LogError(" Player Statics is NULL.");
				
		}
	}

	/// <summary>
	/// Adds the buddy request.
	/// </summary>
	public void AddBuddyRequest()
	{
		PlayerDataModel playerData = PlayerConfig.GetPlayerData ();
		JsonUtils.AddBuddyRequest buddyRequest = new JsonUtils.AddBuddyRequest ();
		buddyRequest.UserID = playerData.UserID;
		buddyRequest.BuddyID = this.BuddyUserID;
		buddyRequest.Message = playerData.UserName + " sent a buddy request.";
		buddyRequest.RequestType = "Buddy";
		buddyRequest.Action = "requestBuddy";
		buddyRequest.TableName = string.Empty;
		GameController.Instance.AddBuddyRequest (buddyRequest);
		// With the default empty details this reaches the "Pending" branch, so the label appears
		// as soon as the request is sent.
		this.SetAddBuddyButton_IsBuddy (true);
	}

    public void RemoveBuddyRequest()
    {

		PlayerDataModel playerData = PlayerConfig.GetPlayerData ();
		string msg = playerData.UserName + " Removed You from Buddy List.";
		GameController.Instance.AddBuddyResponce (playerData.UserID, this.BuddyUserID, msg, "removeBuddy" , true);

        // With the default empty details this reaches the branch that shows the Add button again.
        this.SetAddBuddyButton_IsBuddy(false);
    }

	public void BlockBuddyRequest()
	{
		PlayerDataModel playerData = PlayerConfig.GetPlayerData ();
		JsonUtils.AddBuddyRequest buddyRequest = new JsonUtils.AddBuddyRequest ();
		buddyRequest.UserID = playerData.UserID;
		buddyRequest.BuddyID = this.BuddyUserID;
		buddyRequest.Message = playerData.UserName + " Blocked You.";
		buddyRequest.RequestType = "Buddy";
		buddyRequest.Action = "blockuser";
		buddyRequest.TableName = string.Empty;

		GameController.Instance.BlockRequest (buddyRequest);

		this.SetBlockButtonEnable (true);
		// Hiding also posts "HideMainOverlay", so the block button's new state is only seen when
		// the profile is reopened.
		this.HideProfilePopup ();
	}

	public void UnBlockBuddyRequest()
	{
		PlayerDataModel playerData = PlayerConfig.GetPlayerData ();
		JsonUtils.AddBuddyRequest buddyRequest = new JsonUtils.AddBuddyRequest ();
		buddyRequest.UserID = playerData.UserID;
		buddyRequest.BuddyID = this.BuddyUserID;
		buddyRequest.Message = playerData.UserName + " Unblocked You.";
		buddyRequest.RequestType = "Buddy";
		buddyRequest.Action = "removeBlock";
		buddyRequest.TableName = string.Empty;

		GameController.Instance.BlockRequest (buddyRequest);

		this.SetBlockButtonEnable (false);
		this.HideProfilePopup ();
	}

	/// <summary>
	/// Sets the block button enable.
	/// </summary>
	/// <param name="IsEnable">If set to <c>true</c> is enable.</param>
	void SetBlockButtonEnable(bool IsEnable)
	{
		this.Button_Block.gameObject.SetActive (false);
		this.Button_UnBlock.gameObject.SetActive (false);
		if (IsEnable) {
			this.Button_UnBlock.gameObject.SetActive (true);
		} else
		{
			this.Button_Block.gameObject.SetActive (true);
		}
	}

    void SetRespectiveButton(object sender, object args){
        // The payload is serialized with JsonFx and parsed back with Unity's JsonUtility into
        // GetBuddyDetails; only ResponseMessage is kept, and no button changes until setButtons
        // next runs.
        string jsonString = new JsonFx.Json.JsonWriter().Write(args);

        JsonUtils.GetBuddyDetails responseMessage = JsonUtility.FromJson<JsonUtils.GetBuddyDetails>(jsonString);
        message = responseMessage.ResponseMessage;
    }

    /// <summary>
    /// Chooses from the field message, not from its argument. Checks are case-sensitive substring
    /// tests in this order, and the first match wins: "Add" shows Add, "Remove" shows Remove,
    /// "Pending" shows the text in the label. If nothing matches, everything stays as
    /// SetAddBuddyButton_IsBuddy left it, all hidden.
    /// </summary>
    void setButtons(string BuddyDetails){

        print("open player profile response:::::::::".Colored(Colors.green) + message);
        // check buddy
        if (message.Contains("Add")){
            Button_AddBuddy.transform.gameObject.SetActive(true);
            Button_RemoveBuddy.transform.gameObject.SetActive(false);
            this.buddyDetailmsg.transform.parent.gameObject.SetActive(false);
        } else if (message.Contains("Remove")){
            Button_AddBuddy.transform.gameObject.SetActive(false);
            Button_RemoveBuddy.transform.gameObject.SetActive(true);
            this.buddyDetailmsg.transform.parent.gameObject.SetActive(false);
        } else if (message.Contains("Pending")){
            Button_AddBuddy.transform.gameObject.SetActive(false);
            Button_RemoveBuddy.transform.gameObject.SetActive(false);
            this.buddyDetailmsg.transform.parent.gameObject.SetActive(true);
            this.buddyDetailmsg.text = message;
        } else if (message.Contains("Requested")){
            Button_AddBuddy.transform.gameObject.SetActive(false);
            Button_RemoveBuddy.transform.gameObject.SetActive(false);
            this.buddyDetailmsg.transform.parent.gameObject.SetActive(true);
            // Shows fixed text rather than the received message.
            this.buddyDetailmsg.text = "Requested you";
        }
        // Cleared after use, so a later call without a new response matches no branch.
        message = String.Empty;

    }

    /// <summary>
    /// Starts by hiding Add, Remove and the label, then shows at most one state. For user "1" it
    /// hides both block buttons and stops. Empty details with IsEnable shows "Pending"; empty
    /// details without it shows Add. Otherwise, blocked by either side shows Button_Buddy_IsBuddy,
    /// and if neither is blocked, setButtons decides. Example: IsBuddy true, not blocked,
    /// ResponseMessage "Remove" shows Remove.
    /// </summary>
    void SetAddBuddyButton_IsBuddy(bool IsEnable, bool IsBlock = false, bool IsOpponentBlocked = false, string buddyDetails = "",string userId = ""){
        Button_AddBuddy.transform.gameObject.SetActive(false);
        Button_RemoveBuddy.transform.gameObject.SetActive(false);
        this.buddyDetailmsg.transform.parent.gameObject.SetActive(false);

        if (userId == "1")
        {
            Button_Block.gameObject.SetActive(false);
            this.Button_UnBlock.gameObject.SetActive(false);
            return;
        }

        if (IsEnable && buddyDetails == String.Empty) {
            this.buddyDetailmsg.transform.parent.gameObject.SetActive(true);
            this.buddyDetailmsg.text = "Pending";
		}else if(!IsEnable && buddyDetails == String.Empty){
            Button_AddBuddy.transform.gameObject.SetActive(true);
        }else if(IsBlock){
            this.buddyDetailmsg.transform.parent.gameObject.SetActive(false);
            this.Button_Buddy_IsBuddy.gameObject.SetActive(true);
        } else if (IsOpponentBlocked)
        {
            
            this.buddyDetailmsg.transform.parent.gameObject.SetActive(false);
            this.Button_Buddy_IsBuddy.transform.gameObject.SetActive(true);
        }
        else{
            Button_Buddy_IsBuddy.transform.gameObject.SetActive(false);
            setButtons(buddyDetails);
        }
	}
}
