/*
 * Builds and filters the friend list. Each enable makes this object the static Instance and asks
 * GameController for the friend list one frame later. The reply arrives as the SET_FRIEND_LIST
 * notification, and SetFBFriendList rebuilds the rows from the prefab. The rows are kept in a
 * dictionary that the search box filters by key. The reply handler also caches the popup handlers
 * that the rows reach through Instance.
 */
using AssemblyCSharp;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FBFriendListHandler : MonoBehaviour
{
    private static FBFriendListHandler instance = null;
    /// <summary>
    /// instance is set on every OnEnable and is not cleared on disable, so it points at the last
    /// enabled handler.
    /// </summary>
    public static FBFriendListHandler Instance { get { return instance; } }

    public const string SET_FRIEND_LIST = "set_friend_list";

    public GameObject FBFriendPrefeb;
    public GameObject FBFriendParent;
    public InputField SearchingText;

    public GameObject SendChipPopup;
    public GameObject YesNoPopup;
    public GameObject BuddyChatPopup;
    public GameObject JoinGame_Popup;

    [HideInInspector]
    public ChipsSendPopupHandler chips_send_popuphandler;
    [HideInInspector]
    public YesNolPopupHandler yes_no_popuphandler;
    [HideInInspector]
    public BuddyChatHandler buddy_chathandler;
    [HideInInspector]
    public JoinGameBuddyHandler JoinGame_Buddy_Handler;

    /// <summary>
    /// Keys are the buddy name plus "_" and the row index, so duplicate names stay distinct: two
    /// friends named "Sam" become "Sam_0" and "Sam_1".
    /// </summary>
    private Dictionary<string, GameObject> FBFriendList = new Dictionary<string, GameObject>();

    void OnEnable()
    {
        instance = this;
        StartCoroutine(GetFBFriendList());

        this.AddObserver(SetFBFriendList, SET_FRIEND_LIST);
    }

    void OnDisable()
    {
        this.RemoveObserver(SetFBFriendList, SET_FRIEND_LIST);
    }

    // Use this for initialization
    void Start()
    {
        AttechListeners();
    }

    private void AttechListeners()
    {
        // Old listeners are removed first so that repeated calls do not stack handlers, and the
        // search box is emptied.
        SearchingText.onEndEdit.RemoveAllListeners();
        SearchingText.text = string.Empty;
        SearchingText.onEndEdit.AddListener((string a) =>
        {
            // The text is lowercased here and each key is lowercased in SearchInfo, so matching
            // ignores case.
            SearchInfo(SearchingText.text.ToLower());
        });
    }

    public void ShowAddBuddyList()
    {
        this.gameObject.SetActive(true);
    }

    public void HideBuddyList()
    {
        this.gameObject.SetActive(false);
    }

    public void ClearInstantiatedItems()
    {
        AttechListeners();

        foreach (KeyValuePair<string, GameObject> item in FBFriendList)
        {
            Destroy(item.Value);
        }

        FBFriendList.Clear();
    }

    IEnumerator GetFBFriendList()
    {
        // The request goes out one frame after the enable rather than inside OnEnable itself.
        yield return null;

        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();

        GameController.Instance.GetFBFriendList(PlayerData.UserID);
    }

    public void SetFBFriendList(object sender, object args)
    {
        // Old rows are destroyed before new ones are built, so repeated replies do not duplicate
        // rows.
        ClearInstantiatedItems();

        // args must be an FBFriendList_Array; its data array is enumerated in order, and that
        // order gives each row's index suffix.
        JsonData.JsonUtils.FBFriendList_Array _BuddyList = (JsonData.JsonUtils.FBFriendList_Array)args;

        int i = 0;
        foreach (JsonData.JsonUtils.FBFriendList item in _BuddyList.data)
        {
            GameObject _Item = Instantiate(FBFriendPrefeb);
            _Item.transform.SetParent(FBFriendParent.transform, false);
            _Item.GetComponent<FBFriendListItemHandler>().SetItemValue(item);

            FBFriendList.Add(item.BuddyName + "_" + i, _Item);
            i++;
        }

        // The rows are created above, but their Start, which reads these fields through Instance,
        // runs later in the frame, so assigning them after the loop still reaches them.
        chips_send_popuphandler = SendChipPopup.GetComponent<ChipsSendPopupHandler>();
        yes_no_popuphandler = YesNoPopup.GetComponent<YesNolPopupHandler>();
        buddy_chathandler = BuddyChatPopup.GetComponent<BuddyChatHandler>();
        JoinGame_Buddy_Handler = JoinGame_Popup.GetComponent<JoinGameBuddyHandler>();

        if (FBFriendList.Count > 0)
        {
            this.PostNotification(DealerListPopupHandler.HIDE_LOADING_MESSAGE);
        }
        else
        {
            // An empty list shows "No Data Found!" through DealerListPopupHandler's notification
            // names; any non-empty list hides that message.
            this.PostNotification(DealerListPopupHandler.SHOW_LOADING_MESSAGE, "No Data Found!");
        }
    }

    public void SearchInfo(string SerachName)
    {
        if (FBFriendList.Count > 0)
        {
            Debug.Log("SearchInfo:::::::" + SerachName);
            // The check reads the box's own text rather than the argument; an empty box shows
            // every row.
            if (!string.IsNullOrEmpty(SearchingText.text))
            {
                // All rows are hidden first and then the matches are shown, so a search with no
                // match leaves every row hidden. Because the index is part of the key, typing a
                // digit such as "1" also matches keys like "Sam_1".
                foreach (KeyValuePair<string, GameObject> temp in FBFriendList)
                {
                    temp.Value.SetActive(false);
                }

                List<KeyValuePair<string, GameObject>> _KeyValuePair = FBFriendList.Where(x => (x.Key.ToLower().Contains(SerachName))).ToList();

                if (_KeyValuePair.Count > 0)
                {
                    foreach (KeyValuePair<string, GameObject> item in _KeyValuePair)
                    {
                        item.Value.SetActive(true);
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<string, GameObject> temp in FBFriendList)
                {
                    temp.Value.SetActive(true);
                }
            }
        }
    }
}
