/*
 * Builds and filters the buddy list screen. Each time it is enabled, it registers SetAddBuddyList
 * for the SET_ADD_BUDDY_LIST notification and requests the player's buddy list one frame later.
 * That handler destroys the old rows, creates one prefab row per buddy and caches the popup
 * handlers. It then shows or hides the loading message. SearchInfo runs when editing of the search
 * field ends and shows only the rows whose key contains the lowercase search text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Button = UnityEngine.UI.Button;
using static JsonData.JsonUtils;
using System.Linq;
using InputField = UnityEngine.UI.InputField;
using AssemblyCSharp;

public class BuddyListHandler : MonoBehaviour
{
    public const string SET_ADD_BUDDY_LIST = "set_add_buddy_list";

    private static BuddyListHandler instance = null;

    /// <summary>
    /// Assigned in OnEnable rather than Awake, so it stays null until the list has been enabled at
    /// least once.
    /// </summary>
    public static BuddyListHandler Instance
    {
        get
        {
            return instance;
        }
    }


    #region PREFABES
    public GameObject AddBuddyPrefeb;
    #endregion
    #region BUDDY_CONTENT_PARENT
    public GameObject AddBuddyParent;
    #endregion

    /// <summary>
    /// These handlers are filled from the popup objects each time a list arrives, so they are null
    /// before the first SetAddBuddyList call.
    /// </summary>
    [HideInInspector]
    public RemoveCancelPopupHandler remove_cancel_popuphandler;
    [HideInInspector]
    public ChipsSendPopupHandler chips_send_popuphandler;
    [HideInInspector]
    public BuddyChatHandler buddy_chathandler;
    [HideInInspector]
    public YesNolPopupHandler yes_no_popuphandler;
    [HideInInspector]
    public JoinGameBuddyHandler JoinGame_Buddy_Handler;

    #region POPUPS
    public GameObject RemoveCancelPopup;
    public GameObject SendChipsPopup;
    public GameObject BuddyChatPopup;
    public GameObject YesNoPopup;
    public GameObject JoinGame_Popup;
    public InputField SearchingText;
    #endregion


    /// <summary>
    /// Rows are keyed by buddy name plus "_" plus list index, so two buddies with the same name
    /// still get different keys.
    /// </summary>
    Dictionary<string, GameObject> AddBuddyList = new Dictionary<string, GameObject>();

    void OnEnable()
    {
        instance = this;
        StartCoroutine(GetBuddyList());           
        this.AddObserver(SetAddBuddyList, SET_ADD_BUDDY_LIST);
    }

    void OnDisable()
    {            
        this.RemoveObserver(SetAddBuddyList, SET_ADD_BUDDY_LIST);
    }

    void Start()
    {
        AttechListeners();
    }

    void AttechListeners()
    {
        // This runs again from ClearInstantiatedItems, so listeners are removed first. Without
        // that, every refresh would add another handler and one edit would run the search several
        // times. The call also resets the search text.
        SearchingText.onEndEdit.RemoveAllListeners();

        SearchingText.text = string.Empty;
        
        SearchingText.onEndEdit.AddListener((string a)=>{
            SearchInfo(SearchingText.text.ToLower());
        });
    }

    public void ShowAddBuddyList()
    {            
        gameObject.SetActive(true);
    }

    public void HideBuddyList()
    {
        gameObject.SetActive(false);
    }

    public void ClearInstantiatedItems()
    {
        AttechListeners();

        foreach (var item in AddBuddyList)
        {
            Destroy(item.Value);
        }
        AddBuddyList.Clear();
    }

    #region GET_BUDDY_LIST
    IEnumerator GetBuddyList()
    {
        // Waiting one frame means the SET_ADD_BUDDY_LIST observer is already registered in
        // OnEnable before the request is sent.
        yield return null;
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        GameController.Instance.GetAddBuddyList(PlayerData.UserID, "getBuddyList");
    }
    #endregion

    #region SET_ADD_BUDDY_LIST
    public void SetAddBuddyList(object sender, object args)
    {
        ClearInstantiatedItems();
        BuddyList_Array Result = (BuddyList_Array)args;
        int position = 0;
        foreach (var item in Result.data)
        {
            GameObject _addbuddyitem = Instantiate(AddBuddyPrefeb);
				_addbuddyitem.transform.SetParent(AddBuddyParent.transform, false);
				_addbuddyitem.GetComponent<BuddyListItemHandler>().SetItemValue(item);
				AddBuddyList.Add(item.BuddyName+"_"+position,_addbuddyitem);
				position++;
		}

		remove_cancel_popuphandler = RemoveCancelPopup.GetComponent<RemoveCancelPopupHandler>();
		yes_no_popuphandler = YesNoPopup.GetComponent<YesNolPopupHandler>();
		chips_send_popuphandler = SendChipsPopup.GetComponent<ChipsSendPopupHandler>();
		buddy_chathandler = BuddyChatPopup.GetComponent<BuddyChatHandler>();
		JoinGame_Buddy_Handler = JoinGame_Popup.GetComponent<JoinGameBuddyHandler>();
		// When there are no rows, the loading message shows "No Data Found!" instead of being
		// hidden.
		if (AddBuddyList.Count>0)
		{
			this.PostNotification("hide_loading_message");
		}
		else
		{
			this.PostNotification("show_loading_message","No Data Found!");
		}
	}
	#endregion

	public void SearchInfo(string SerachName)
	{
		if (AddBuddyList.Count > 0) {
			Debug.Log ("SearchInfo:::::::" + SerachName);
			// Emptiness is checked on the field's text, while matching uses SerachName; an empty
			// field shows every row. Matching runs on the whole key, so a search for "_2" finds
			// the third row, and if nothing matches, all rows stay hidden.
			if(!string.IsNullOrEmpty(SearchingText.text))
			{
				foreach (var item in AddBuddyList) {
					item.Value.SetActive (false);
				}
				var SearvedResult = (from x in AddBuddyList
					where x.Key.ToLower().Contains(SerachName)
					select x).ToList();
				if(SearvedResult.Count>0)
				{
					foreach (var item in SearvedResult) {
						item.Value.SetActive (true);
					}
				}
			}
			else
			{
				foreach (var item in AddBuddyList) {
					item.Value.SetActive (true);
				}
			}
		}
		
	}
}
