using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using JsonData;
using JsonFx;
using JsonFx.Json;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using System.Security.Cryptography;
/// <summary>
/// Rebuilds the inbox list each time a GetNotificationList notification arrives.
/// </summary>
public class Defaul : MonoBehaviour
{
    /// <summary>
    /// Game notifications
    /// </summary>
    public const string GetNotificationList = "GetNotificationList";

    public GameObject CellPrefab;//reference to the item prefab
    public GameObject Content;//content panel reference
    private int rowCount;//count of rows in the table
    private int ContentHeight;//height of the content panel
    private int columCount = 1;//coum of the table
    private int itemCount = 10;

    private List<GameObject> list = new List<GameObject>();//list of instantiated items


    private List<string> PurchageListlist = new List<string>();

    #region Default
    private void OnEnable()
    {
        // Paired with OnDisable so a hidden list is not rebuilt.
        NotificationExtensions.AddObserver(this, Generatelist, GetNotificationList);
    }


    private void OnDisable()
    {
        NotificationExtensions.RemoveObserver(this, Generatelist, GetNotificationList);
    }
    #endregion
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    #region Notifications
    public void Generatelist(object sender, object args)
    {
        // Old cells are destroyed before rebuilding so repeated notifications do not stack
        // duplicates.
        if (list.Count > 0)
        {
            PurchageListlist.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                GameObject temp = list[i];
                Destroy(temp);
            }
            list.Clear();
        }

        // args must be an InboxData array; any other type makes this cast throw, and null args
        // fail at the Length read below.
        JsonData.JsonUtils.InboxData[] datapacket = (JsonData.JsonUtils.InboxData[])args;
        Debug.Log("Plan Count" + datapacket.Length);
        itemCount = datapacket.Length;

        // Fewer than five entries keep a fixed 720 height so the panel still fills the view;
        // otherwise each row is 165 high, e.g. 8 entries in one column give 1320.
        if (itemCount < 5)
        {
            ContentHeight = 720;
        }
        else
        {
            rowCount = itemCount / columCount;//getting the row count
            ContentHeight = 165 * rowCount;//cell height is 165, so we multiply it by 165
        }

            RectTransform rt = Content.GetComponent<RectTransform>();
        if (rt != null)
        {
            rt.sizeDelta = new Vector2(rt.rect.width, ContentHeight);
        }

        //this for loop, instantiates prefabs
        for (int i = 0; i < itemCount; i++)
        {


            // Entries with a null or empty Msg get no cell, but the height above still counts them
            // and i stays the packet index.
            if (!string.IsNullOrEmpty(datapacket[i].Msg))
            {
                GameObject newButton = Instantiate(CellPrefab);
                AddListenerToButton(newButton, i, datapacket[i]);
                // false keeps the prefab's local layout instead of its world position.
                newButton.transform.SetParent(gameObject.transform, false);//setting the parent to this gameObject
                NotificationListItemScript script = newButton.GetComponent<NotificationListItemScript>();
                script.SetDetailOfOffer(datapacket[i], i);
                list.Add(newButton);
            }
        }
    }

    public void AddListenerToButton(GameObject obj, int possition, JsonData.JsonUtils.InboxData data)//function called when the cell is instantiated
    {
        obj.GetComponent<Button>().onClick.AddListener(() => { OnClickedButton(possition, data); });
    }

    private void OnClickedButton(int i,JsonData.JsonUtils.InboxData data)
    {
        NotificationExtensions.PostNotification(this, "SendInboxRead", data);
    }
    #endregion
}
