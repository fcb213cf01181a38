/*
 * Shows the player's blocked buddies as a list of prefab rows and filters them with a search box.
 * Enabling the object makes it the shared Instance, asks GameController for the list one frame
 * later, and listens for the set_block_buddy_list notification, whose payload becomes the rows.
 * Each row is stored under a key made of the buddy's name and its index, and the search matches
 * against that key. A rebuild first destroys the old rows and clears the search text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using JsonData;
using UnityEngine.UI;
using UnityEngine;

public class BlockBuddyListHandler : MonoBehaviour
{
    //Object References
    public GameObject BlockBuddyPrefeb;
    public GameObject BlockBuddyParent;
    public InputField SearchingText;

    //Constants
    public const string SET_BLOCK_BUDDY_LIST = "set_block_buddy_list"; 

    //private variables
    private static BlockBuddyListHandler instance = null;
    /// <summary>
    /// Keys are BuddyName + "_" + position, so buddies with the same name still get distinct keys
    /// and Add does not throw; for example, two named "Sam" become "Sam_0" and "Sam_1".
    /// </summary>
    private Dictionary<string, GameObject> BlockBuddyList = new Dictionary<string, GameObject>(); 
    public static BlockBuddyListHandler Instance
    {
        get
        {
            return BlockBuddyListHandler.instance;
        }
    }

    private void OnEnable()
    {
        instance = this;
        StartCoroutine(GetBlockBuddyList());
        NotificationExtensions.AddObserver(this, SetBlockBuddyList, SET_BLOCK_BUDDY_LIST);
    }

    void OnDisable()
    {
        NotificationExtensions.RemoveObserver(this, SetBlockBuddyList, SET_BLOCK_BUDDY_LIST);
    }

    // Use this for initialization
    void Start()
    {
        AttechListeners();
    }



    void AttechListeners()
    {
        // Removing the listeners first keeps a single end-edit listener, because
        // ClearInstantiatedItems calls this method again on every rebuild.
        this.SearchingText.onEndEdit.RemoveAllListeners();
        this.SearchingText.text = string.Empty;
        this.SearchingText.onEndEdit.AddListener((string _temp)=>{
            this.SearchInfo(this.SearchingText.text.ToLower());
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



    public void ClearInstantiatedItems() {
        
        AttechListeners();

        foreach (KeyValuePair<string, GameObject> entry in BlockBuddyList)
        {
            Destroy(entry.Value);
        }
        this.BlockBuddyList.Clear();
    }

    IEnumerator GetBlockBuddyList()
    {
        // StartCoroutine runs the coroutine up to its first yield before OnEnable continues, so
        // this yield makes sure the request goes out only after AddObserver has registered
        // SetBlockBuddyList.
        yield return null;
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        GameController.Instance.GetBlockBuddyList(PlayerData.UserID, "blockUserList");
    }

    public void SetBlockBuddyList(object sender, object args)
    {
        ClearInstantiatedItems();

        // The payload must be a BuddyList_Array; any other type throws InvalidCastException here.
        var MyBuddyList = (JsonUtils.BuddyList_Array)args;

        int Counter = 0;
        foreach (var item in MyBuddyList.data)
        {
            GameObject go = GameObject.Instantiate(this.BlockBuddyPrefeb);
            go.transform.SetParent(this.BlockBuddyParent.transform, false);
            go.GetComponent<BlockBuddyListItemHandler>().SetItemValue(item);

            BlockBuddyList.Add(item.BuddyName + "_" + Counter, go);
            Counter = Counter + 1;
        }

        // When the list is empty, the loading message stays up with a no-data text instead of
        // being hidden.
        if (BlockBuddyList.Count > 0)
        {
            NotificationExtensions.PostNotification(this, "hide_loading_message");
        }else{
            NotificationExtensions.PostNotification(this, "show_loading_message", "No Data Found!");
        }
    }

    public void SearchInfo(string SerachName) 
    {
        if (BlockBuddyList.Count > 0){

            Debug.Log("SearchInfo:::::::" + SerachName);
            if (!String.IsNullOrEmpty(SearchingText.text)) 
            {
                foreach (KeyValuePair<string, GameObject> entry in BlockBuddyList)
                {
                    entry.Value.SetActive(false);	
                }
                // The match is a substring test on the lowercased key, and the key includes the
                // _index suffix, so a term like "_2" matches the third row. If nothing matches,
                // every row stays hidden.
                var MyList = BlockBuddyList.Where(x=> x.Key.ToLower().Contains(SerachName)).ToList();
                if (MyList.Count > 0)
                {                    
                    foreach (var AddFriend in MyList) {
                        AddFriend.Value.SetActive(true);	
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<string, GameObject> entry in BlockBuddyList)
                {
                    entry.Value.SetActive(true);	
                }	
            }
        }
    }

}
