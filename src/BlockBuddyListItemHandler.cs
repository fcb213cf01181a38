/*
 * Fills one blocked-buddy row from a BuddyList entry and sends an unblock request when its button
 * is pressed. SetItemValue must run before the button is used, because UnBlockBuddy reads BuddyID
 * from the stored entry. The request shows a progress dialog that stays up until an
 * unblock_buddy_success notification arrives. Every enabled row observes that notification, so one
 * success hides the dialog on all of them.
 */
using AssemblyCSharp;
using JsonData;
using UnityEngine;
using UnityEngine.UI;


public class BlockBuddyListItemHandler : MonoBehaviour
{
    //Public Header variables.
    [Header("Block Buddy Profile Contain")]
    public Image Player_Photo;
    public Text Player_Name;
    public Text Player_Level;
    public Text Player_Score;
    public GameObject IsOnline_GameObject;
    public GameObject IsOffline_GameObject;
    public GameObject ProgressDialog;

    //Public Header variables.
    [Header("Block Buddy Profile Action")]
    public Button Button_UnBlockBuddy;

    //Public Hide variables.
    [HideInInspector]
    public static int OnlinePlayerCount = 0;

    //Static public bool event.
    public static bool IsClickOnUnBlockBuddy;

    //Private variables.
    private JsonData.JsonUtils.BuddyList BuddyList;
    private string IsOnlinePlayer = "false";

    //Constant
    public const string UNBLOCK_BUDDY_SUCCESS = "unblock_buddy_success";


    void OnEnable()
    {
        NotificationExtensions.AddObserver(this, UnBlockBuddySuccess, UNBLOCK_BUDDY_SUCCESS);
    }

    void OnDisable()
    {
        NotificationExtensions.RemoveObserver(this, UnBlockBuddySuccess, UNBLOCK_BUDDY_SUCCESS);
    }


    // Use this for initialization
    void Start()
    {
        Button_UnBlockBuddy.onClick.AddListener(()=> { UnBlockBuddy(); });
    }

    public void SetItemValue(JsonUtils.BuddyList _BuddyList) {
        BuddyList = _BuddyList;
        StartCoroutine(CommonUtils.SetImageFromURL(_BuddyList.BuddyImageURL, this.Player_Photo, false, null));
        this.Player_Name.text = _BuddyList.BuddyName;
        this.Player_Level.text = "Level :" + _BuddyList.Level;
        this.Player_Score.text = "Chips :" + CommonUtils.getCoinsInWord(System.Convert.ToDecimal(_BuddyList.Score));
        this.IsOnlinePlayer = _BuddyList.IsOnline;
        // Only the exact string "True" counts as online; "true" or any other value shows the
        // offline marker.
        if (IsOnlinePlayer == "True")
        {
            SetIsOnline_OR_Offline(true);
        }
        else
        {
            SetIsOnline_OR_Offline(false);
        }
    }

    void SetIsOnline_OR_Offline(bool IsOnline)
    {
        if (IsOnline)
        {
            // OnlinePlayerCount is static, so it totals online rows across all items. It is only
            // ever increased here, so building the list again adds to the earlier count.
            OnlinePlayerCount = OnlinePlayerCount + 1;
            this.IsOnline_GameObject.SetActive(true);
            this.IsOffline_GameObject.SetActive(false);
        }
        else
        {
            this.IsOnline_GameObject.SetActive(false);
            this.IsOffline_GameObject.SetActive(true);
        }
    }

    public void UnBlockBuddy()
    {
        // This flag is static, so it is shared by every row rather than belonging to this one.
        IsClickOnUnBlockBuddy = true;
        ProgressDialog.SetActive(true);
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        JsonData.JsonUtils.AddBuddyRequest AddBuddyRequest = new JsonData.JsonUtils.AddBuddyRequest();
        AddBuddyRequest.UserID = PlayerData.UserID;
        // The request pairs the local player's UserID with this row's BuddyID, and its message
        // names the local player to the unblocked buddy.
        AddBuddyRequest.BuddyID = this.BuddyList.BuddyID;
        AddBuddyRequest.Message = PlayerData.UserName + " Unblocked You.";
        AddBuddyRequest.RequestType = "Buddy";
        AddBuddyRequest.Action = "removeBlock";
        AddBuddyRequest.TableName = string.Empty;

        GameController.Instance.BlockRequest(AddBuddyRequest);
    }

    public void UnBlockBuddySuccess(object sender, object args)
    {
        ProgressDialog.SetActive(false);
    }

}
