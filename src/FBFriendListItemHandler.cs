/*
 * Shows one friend row and runs its actions: join the friend's table, send a message, send chips,
 * or invite the friend to the current room. SetItemValue fills in the profile and the online state
 * and picks which action buttons are visible. Actions go through the popups cached on
 * FBFriendListHandler.Instance and through GameController requests. Replies come back as
 * notifications that every enabled row observes. For that reason, the join reply is routed by the
 * static JoinGameItem, and a chip-send success makes each enabled row call showSuccessDialog.
 */
using AssemblyCSharp;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FBFriendListItemHandler : MonoBehaviour
{
    public const string CHIPS_SEND_SUCCESS_ON_FB = "chips_send_success_on_fb";
    public const string BUDDY_GAME_TABLE_INFO_ON_FB = "buddy_game_table_info_on_fb";

    [Header("FBFriend Profile Contain")]
    public Image Player_Photo;
    public Text Player_Name;
    public Text Player_Level;
    public Text Player_Score;
    public GameObject IsOnline_GameObject;
    public GameObject IsOffline_GameObject;


    [Header("FBFriend Profile Action")]
    public Button Button_JoinGame;
    public Button Button_Message;
    public Button Button_SendChips;
    public Button Button_Invite;

    public GameObject ProgressDialog;

    private decimal TransferChips;
    /// <summary>
    /// Compared with the exact string "True", so the default "false" and any other spelling count
    /// as offline.
    /// </summary>
    private string IsOnlinePlayer = "false";

    private JsonData.JsonUtils.FBFriendList BuddyList;
    /// <summary>
    /// SetIsOnline_OR_Offline adds one for each online row it sets up; this class only ever
    /// increments it, so it keeps growing across list rebuilds.
    /// </summary>
    public static int OnlinePlayerCount = 0;
    /// <summary>
    /// The row whose join button was pressed last; the table info reply reaches every row and only
    /// this one answers it.
    /// </summary>
    static FBFriendListItemHandler JoinGameItem;

    void OnEnable()
    {
        this.AddObserver(ChipsSendSuccess, CHIPS_SEND_SUCCESS_ON_FB);
        this.AddObserver(SetBuddyPlayedGameInfo, BUDDY_GAME_TABLE_INFO_ON_FB);
    }

    void OnDisable()
    {
        this.RemoveObserver(ChipsSendSuccess, CHIPS_SEND_SUCCESS_ON_FB);
        this.RemoveObserver(SetBuddyPlayedGameInfo, BUDDY_GAME_TABLE_INFO_ON_FB);
    }

    // Use this for initialization
    void Start()
    {
        Button_JoinGame.onClick.AddListener(() =>
        {
            // The row is recorded before the request, so the reply that every row receives is
            // handled by this row only.
            JoinGameItem = this;
            GetBuddyPlayedGameInfo();
        });

        Button_Message.onClick.AddListener(() =>
        {
            // The chat popup calls back this row's SendMessage with the text the player typed, and
            // SendMessage sends it to this row's BuddyID.
            FBFriendListHandler.Instance.buddy_chathandler.showChatPopup(SendMessage, null);
        });

        Button_SendChips.onClick.AddListener(() =>
        {
            FBFriendListHandler.Instance.chips_send_popuphandler.showSendChipsPopup();
            // The popup's Send button is shared by every row; it sends for this row alone.
            FBFriendListHandler.Instance.chips_send_popuphandler.Button_SendChips.onClick.RemoveAllListeners();
            FBFriendListHandler.Instance.chips_send_popuphandler.Button_SendChips.onClick.AddListener(SendChips);
        });

        Button_Invite.onClick.AddListener(() =>
        {
            // The button is disabled and the progress dialog shown while the invite goes out;
            // RequestSent later hides the dialog.
            Button_Invite.enabled = false;
            ProgressDialog.SetActive(true);
            InviteFriend();
        });

        // Every row's Start adds another listener to the shared Cancel and Ok buttons, so with N
        // rows one press runs HidePopup N times.
        FBFriendListHandler.Instance.chips_send_popuphandler.Button_Cancel.onClick.AddListener(() =>
        {
            FBFriendListHandler.Instance.chips_send_popuphandler.HidePopup();
        });

        FBFriendListHandler.Instance.chips_send_popuphandler.Button_Ok.onClick.AddListener(() =>
        {
            FBFriendListHandler.Instance.chips_send_popuphandler.HidePopup();
        });

        FBFriendListHandler.Instance.JoinGame_Buddy_Handler.Button_Ok.onClick.AddListener(() =>
        {
            FBFriendListHandler.Instance.chips_send_popuphandler.HidePopup();
        });
    }

    private void SendMessage(string Message)
    {
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();

        JsonData.JsonUtils.AddBuddyRequest AddBuddyRequest = new JsonData.JsonUtils.AddBuddyRequest();
        AddBuddyRequest.UserID = PlayerData.UserID;
        AddBuddyRequest.BuddyID = BuddyList.BuddyID;
        AddBuddyRequest.Message = Message;
        AddBuddyRequest.RequestType = "Message";
        AddBuddyRequest.Action = "Message";
        AddBuddyRequest.TableName = string.Empty;

        GameController.Instance.AddBuddyRequest(AddBuddyRequest);

        Debug.Log(string.Format("Message Data:::::::SenderID::{0}::::::ReceiverID:::::{1}::::::Message:::::{2}", AddBuddyRequest.UserID, AddBuddyRequest.BuddyID, AddBuddyRequest.Message));
    }

    private void SendChips()
    {
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        decimal _PlayerCoins = Convert.ToDecimal(PlayerData.Score);

        // An empty field counts as 0 and gets the "must be greater than 0" message; text that is
        // not a number throws in Convert.ToDecimal.
        if (string.IsNullOrEmpty(FBFriendListHandler.Instance.chips_send_popuphandler.Text_ChipsValue.text))
        {
            TransferChips = 0;
        }
        else
        {
            TransferChips = Convert.ToDecimal(FBFriendListHandler.Instance.chips_send_popuphandler.Text_ChipsValue.text);
        }

        bool IsPlayerOnline = false;
        if (IsOnlinePlayer == "True")
        {
            IsPlayerOnline = true;
        }

        // Zero or negative amounts are rejected before the balance check. Example: with a score of
        // 100, an entry of 150 gets the not-enough-chips message and 100 opens the confirmation.
        if (TransferChips > 0)
        {
            if (TransferChips > _PlayerCoins)
            {
                this.PostNotification("validate_player_chips", "You don't have enough chips to transfer. Please buy some chips");
            }
            else
            {
                FBFriendListHandler.Instance.yes_no_popuphandler.showYesNoPopup("Chips Transfer", "Do you want to send " + CommonUtils.getCoinsInWord(TransferChips) + " Chips to " + BuddyList.BuddyName + "?", () =>
                {
                    // The scene name picks the online flag that is sent. In choose_scene the row's
                    // own flag is used; in TeenPattiGamePlay true is always sent; in any other
                    // scene the yes action sends nothing.
                    if(UnityEngine.Application.loadedLevelName == "choose_scene")
                    {
                        GameController.Instance.TransferChips(PlayerData.UserID, BuddyList.BuddyID, TransferChips.ToString(), "insert", IsPlayerOnline);
                    }
                    else if(UnityEngine.Application.loadedLevelName == "TeenPattiGamePlay")
                    {
                        GameController.Instance.TransferChips(PlayerData.UserID, BuddyList.BuddyID, TransferChips.ToString(), "insert", true);
                    }
                }, () =>
                {
                    Debug.Log("Chips Send Decline By User!");
                }, false);
            }
        }
        else
        {
            this.PostNotification("validate_player_chips", "Transfer chips must be grater to 0!");
        }
    }
    
    public void ChipsSendSuccess(object sender, object args)
    {
        // Every enabled row observes this notification, so one success calls showSuccessDialog
        // once per row.
        FBFriendListHandler.Instance.yes_no_popuphandler.showSuccessDialog();
    }

    public void SetItemValue(JsonData.JsonUtils.FBFriendList _FBFriendList)
    {
        BuddyList = _FBFriendList;
        StartCoroutine(CommonUtils.SetImageFromURL(_FBFriendList.BuddyImageURL, Player_Photo));
        Player_Name.text = _FBFriendList.BuddyName;
        Player_Level.text = "Level :" + _FBFriendList.Level;
        // The Score field is parsed as a decimal for display, so a value that is not a number
        // throws while the row is being filled in.
        Player_Score.text = "Chips :" + CommonUtils.getCoinsInWord(Convert.ToDecimal(_FBFriendList.Score));
        IsOnlinePlayer = _FBFriendList.IsOnline;
        if (IsOnlinePlayer == "True")
        {
            SetIsOnline_OR_Offline(true);
        }
        else
        {
            SetIsOnline_OR_Offline(false);
        }
    }

    private void SetIsOnline_OR_Offline(bool IsOnline)
    {
        // The button layout is set from the static InviteButtonHandler.IsClickOnInvite flag before
        // the online or offline markers are switched.
        Enable_Buttons(IsOnline, InviteButtonHandler.IsClickOnInvite);

        if (IsOnline)
        {
            OnlinePlayerCount++;
            IsOnline_GameObject.SetActive(true);
            IsOffline_GameObject.SetActive(false);
        }
        else
        {
            IsOnline_GameObject.SetActive(false);
            IsOffline_GameObject.SetActive(true);
        }
    }

    #region BUDDY_ENABLE_ACTION_BUTTONS

    private void Enable_Buttons(bool IsOnline, bool IsInvite)
    {
            // Default layout: join and message only for online friends, send chips always, invite
            // hidden.
            Button_JoinGame.gameObject.SetActive(IsOnline);
            Button_Message.gameObject.SetActive(IsOnline);
            Button_SendChips.gameObject.SetActive(true);
            Button_Invite.gameObject.SetActive(false);


        // In invite mode the layout flips whatever the online state is: only the invite button
        // shows.
        if (IsInvite)
        {
            Button_JoinGame.gameObject.SetActive(!IsInvite);
            Button_Message.gameObject.SetActive(!IsInvite);
            Button_SendChips.gameObject.SetActive(!IsInvite);
            Button_Invite.gameObject.SetActive(IsInvite);
        }
    }

    #endregion

    #region BUDDY
    
    //Getting Buddy Playied Game Info
    public void GetBuddyPlayedGameInfo()
    {
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        JsonData.JsonUtils.AddBuddyRequest AddBuddyRequest = new JsonData.JsonUtils.AddBuddyRequest();
        AddBuddyRequest.UserID = PlayerData.UserID;
        AddBuddyRequest.BuddyID = BuddyList.BuddyID;
        AddBuddyRequest.Message = "Get Buddy Game Table Info";
        AddBuddyRequest.RequestType = "Buddy";
        AddBuddyRequest.Action = "buddygameinfo";
        AddBuddyRequest.TableName = string.Empty;
        GameController.Instance.GetBuddyGameInfo(AddBuddyRequest);
    }

    //Setting Buddy Playied Game Info
    public void SetBuddyPlayedGameInfo(object sender, object args)
    {
        // args is cast before the row check, so a reply of any other type throws in every
        // observing row.
        JsonData.JsonUtils.BuddyGameTableInfo TableInfoModel = (JsonData.JsonUtils.BuddyGameTableInfo)args;
        if (JoinGameItem != this) return;
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        if (TableInfoModel != null)
        {
            BuddyListHandler.Instance.JoinGame_Buddy_Handler.ShowJoinGamePopup(TableInfoModel, BuddyList.BuddyName, () =>
            {
                // The score is read when the reply arrives and is checked against the table's
                // BootAmt on yes. Example: a score of 500 with a boot of 1000 shows the info
                // dialog instead of joining.
                decimal _Chips = Convert.ToDecimal(PlayerData.Score);
                decimal _BootAmt = Convert.ToDecimal(TableInfoModel.BootAmt);
                if (_Chips < _BootAmt)
                {
                    BuddyListHandler.Instance.JoinGame_Buddy_Handler.ShowInfoDialog("You don't have enough chips to play game. Please buy some chips");
                }
                else
                {
                    // PhotonManager's onInvite flag is set just before JoinBuddyGame is called.
                    PhotonManager.Instance.onInvite = true;
                    GameController.Instance.JoinBuddyGame(TableInfoModel);
                }
            }, () =>
            {
                Debug.Log("Player Click On No Button!");
            });
        }
        else
        {
            // A null table model is only logged, and no popup opens.
            Debug.Log("SetBuddyPlayedGameInfo JSON Data:::::" + args);
        }
    }

    //Invite Buddy To Join Game
    private void InviteFriend()
    {
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();

        JsonData.JsonUtils.AddBuddyRequest AddBuddyRequest = new JsonData.JsonUtils.AddBuddyRequest();
        AddBuddyRequest.UserID = PlayerData.UserID;
        AddBuddyRequest.BuddyID = BuddyList.BuddyID;
        AddBuddyRequest.Message = PlayerData.FirstName + " Invited you on his Private Table";
        AddBuddyRequest.RequestType = "Invite";
        AddBuddyRequest.Action = "Invite";
        // The invite carries GameController's current RoomName as the table name.
        AddBuddyRequest.TableName = GameController.Instance.RoomName;

        GameController.Instance.AddBuddyRequest(AddBuddyRequest);


        Debug.Log(string.Format("Invite Data:::::::SenderID::{0}::::::ReceiverID:::::{1}::::::InviteMessage:::::{2}", AddBuddyRequest.UserID, AddBuddyRequest.BuddyID, AddBuddyRequest.Message));

        StartCoroutine(RequestSent());
    }

    IEnumerator RequestSent()
    {
        // The code waits a fixed second rather than a server reply, then hides the progress dialog
        // and leaves the button disabled with a blue tint.
        yield return new WaitForSeconds(1);
        ProgressDialog.SetActive(false);
        Button_Invite.enabled = false;
        Button_Invite.GetComponent<Image>().color = Color.blue;
    }

    #endregion
}
