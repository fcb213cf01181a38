/*
 * Runs the gift-buying popup. Enabling it requests the gift list from GameController and listens
 * for SET_GIFT_DATA. The first reply builds one button per gift type and one per gift, and every
 * reply then selects the first type. Choosing a type shows only its gifts and selects the first of
 * them, setting the id, URL and price texts that BuyGift reads back. A successful purchase deducts
 * the cost from the player's score and posts SEND_GIFT with the receivers, gift id and URL as
 * JSON.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using static JsonData.JsonUtils;
using UnityEngine;
using UnityEngine.UI;
using System;
using Photon;

public class GiftPopupHandler : MonoBehaviour
{
    public TeenPattiController tpcontroller;
    /// <summary>
    /// This is set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static GiftPopupHandler ins;

    public GameObject PrefabGiftType;
    public GameObject PrefabGiftTypeParent;
    public GameObject GiftItemPrefab;
    public GameObject GiftItemPrefabParent;
    public Image ImgGift;
    public Text giftPriceOne;
    public Text giftPriceAll;
    public Button BtnBuyForPlayer;
    public Button BtnBuyForTable;
    public Text _buyForPlayer;
    public Button BtnClose;
    public string currentSelectedList;

    string selectedName;
    /// <summary>
    /// ShowGiftPopup fills this field. It keeps its previous value when the clicked object has
    /// neither player controller.
    /// </summary>
    string reciverPlayersId;
    string senderPlayerId;
    string selectedGiftId;
    string selectedGiftUrl;
    public int buddiescount;
    public Transform giftsSend;

    [System.NonSerialized]
    public string data;
    public Color selectedTypeColor;
    public Color unselectedTypeColor;
    public Color selectedGiftColor;
    public Color unSelectedGiftColor;
    List<Button> giftTypeBtns = new List<Button>();
    List<Button> giftItemsBtns = new List<Button>();
    /// <summary>
    /// Guards SetGiftData so the buttons are built only once per component lifetime.
    /// </summary>
    private bool setDataCall = true;

    [System.NonSerialized]
    public GiftDataItemList listGifts;
    public const string SET_GIFT_DATA = "SET_GIFT_DATA";
    public const string SEND_GIFT = "SEND_GIFT";

    private void Awake()
    {
        ins = this;
    }
    private void OnEnable()
    {
        // Each opening requests the list again. Only the first reply builds buttons; later replies
        // just reset the selection.
        GetGiftData();
        this.AddObserver(SetGiftData, SET_GIFT_DATA);
    }

    private void OnDisable()
    {
        this.RemoveObserver(SetGiftData, SET_GIFT_DATA);
    }
    public void ShowGiftPopup(GameObject currentButton)
    {
        // Outside a Photon room the popup stays closed and the receiver is left unchanged.
        if (PhotonNetwork.inRoom)
        {
            this.gameObject.SetActive(true);
            // Your own seat gives the "Buy for you" label; another player's seat puts that
            // player's name on the button.
            if (currentButton.GetComponent<MyPlayerController>())
            {
                selectedName = currentButton.GetComponent<MyPlayerController>().PlayerName.text;
                reciverPlayersId = currentButton.GetComponent<MyPlayerController>().PlayerData.UserID;
                _buyForPlayer.text = "Buy for you";
            }
            else if (currentButton.GetComponent<PlayerController>())
            {
                selectedName = currentButton.GetComponent<PlayerController>().PlayerName.text;
                _buyForPlayer.text = "Buy for " + selectedName;
                reciverPlayersId = currentButton.GetComponent<PlayerController>().PlayerData.UserID;
            }
        }
    }
    public void ClosePopup()
    {
        this.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        BtnBuyForPlayer.onClick.AddListener(delegate { BuyGift(false); return; });
        BtnBuyForTable.onClick.AddListener(delegate
        {
            BuyGift(true);
            return;
        });
        BtnClose.onClick.AddListener(delegate { ClosePopup(); return; });
    }

    public void GetGiftData()
    {
        GameController.Instance.GetGiftDataList();
    }
    public void SetGiftData(object sender, object args)  {


        if (setDataCall)
        {
            setDataCall = false;
            // args is written to JSON with JsonFx and read back with JsonUtility, which turns the
            // untyped payload into a GiftDataItemList.
            JsonFx.Json.JsonWriter writer = new JsonFx.Json.JsonWriter();
            string giftListJson = writer.Write(args);
            listGifts = JsonUtility.FromJson<GiftDataItemList>(giftListJson);
            foreach (GiftDataList giftDataList in listGifts.list)
            {
                GameObject obj = Instantiate(PrefabGiftType);
                obj.transform.SetParent(PrefabGiftTypeParent.transform, false);
                obj.GetComponent<GiftTypeHandler>().SetGiftType(giftDataList.GiftTitle, giftDataList.GiftType);
                giftTypeBtns.Add(obj.GetComponent<Button>());
                foreach (JsonData.JsonUtils.GiftData giftData in giftDataList.data)
                {
                    GameObject giftObject = Instantiate(GiftItemPrefab);
                    giftObject.transform.SetParent(GiftItemPrefabParent.transform, false);
                    // Each gift item records its parent type's key. showListSelected later uses
                    // that key to show or hide the item.
                    giftObject.GetComponent<GiftItemHandler>().SetGiftInfo(giftData, giftDataList.GiftType);
                    giftItemsBtns.Add(giftObject.GetComponent<Button>());
                }
                foreach (Button btn in giftTypeBtns)
                {
                    btn.onClick.AddListener(delegate
                    {
                        // A type click shows that type's items and highlights the type button.
                        showListSelected(btn.GetComponent<GiftTypeHandler>().GiftType);
                        
                        changeColorForSelectedItem(btn, giftTypeBtns); return;
                    });
                }
                foreach (Button btn in giftItemsBtns)
                {
                    btn.onClick.AddListener(delegate
                    {
                        // A gift click reads the price, id and URL from the item's handler. It
                        // then copies the sprite of the item's first child into the large preview
                        // image.
                        showPriceForSelected(btn.GetComponent<GiftItemHandler>().GiftAmount,
                            btn.GetComponent<GiftItemHandler>().GiftId,
                            btn.GetComponent<GiftItemHandler>().GiftImageURL);
                        changeColorForSelectedItem(btn, giftItemsBtns);
                        SetSelectedGiftOnGiftImage(btn.transform.GetChild(0).GetComponent<Image>().sprite);

                        return;
                    });
                }

            }

        }
        // This runs on every call, not only the first. It needs at least one gift type, or
        // indexing giftTypeBtns[0] throws.
        currentSelectedList = giftTypeBtns[0].GetComponent<GiftTypeHandler>().GiftType;
        changeColorForSelectedItem(giftTypeBtns[0], giftTypeBtns);
        showListSelected(currentSelectedList);
    }
    public void showListSelected(string giftType)
    {
        bool firstImageCounted = false;
        currentSelectedList = giftType;
        // Walks every item under GiftItemPrefabParent, showing items of the chosen type and hiding
        // the rest.
        for (int i = 0; i < GiftItemPrefabParent.transform.childCount; i++)
        {
            Transform giftcontainer = GiftItemPrefabParent.transform.GetChild(i);
            if (giftcontainer.GetComponent<GiftItemHandler>().giftType == currentSelectedList)
            {
                giftcontainer.gameObject.SetActive(true);
                // The first matching item becomes the selection, and its highlight, id, URL and
                // prices are set at once.
                if (!firstImageCounted) {
                    firstImageCounted = true;
                    changeColorForSelectedItem(giftcontainer.GetComponent<Button>(), giftItemsBtns);
					selectedGiftId = giftcontainer.GetComponent<GiftItemHandler>().GiftId;
                    selectedGiftUrl = giftcontainer.GetComponent<GiftItemHandler>().GiftImageURL;
                    print(selectedGiftId.Colored(Colors.magenta));
                    double amountToDeduct = giftcontainer.GetComponent<GiftItemHandler>().GiftAmount;
                    showPriceForSelected(amountToDeduct, selectedGiftId, selectedGiftUrl);
                    // The preview sprite is copied from the item's first child 0.2 seconds later,
                    // not immediately.
                    StartCoroutine(setfirstImage(giftcontainer));
                }
                // Each shown item is matched by type and id against listGifts, and SetGiftInfo is
                // applied again, which restarts its image load.
                foreach (GiftDataList giftList in listGifts.list)
                {
                    foreach (JsonData.JsonUtils.GiftData gdata in giftList.data)
                    {
                        if (giftcontainer.GetComponent<GiftItemHandler>().giftType == giftList.GiftType &&
                            giftcontainer.GetComponent<GiftItemHandler>().GiftId == gdata.GiftID)
                        {
                            giftcontainer.GetComponent<GiftItemHandler>().SetGiftInfo(gdata, giftList.GiftType);
                        }
                    }
                }
            }
            else {
                giftcontainer.gameObject.SetActive(false);
            }
        }

    }
    IEnumerator setfirstImage(Transform t) {
        yield return new WaitForSeconds(0.2f);
        SetSelectedGiftOnGiftImage(t.transform.GetChild(0).GetComponent<Image>().sprite);

    }
    /// <summary>
    /// Highlights CurrentItem and gives every other button in List the unselected colour. The same
    /// two colours serve both type buttons and gift buttons.
    /// </summary>
    public void changeColorForSelectedItem(Button CurrentItem, List<Button> List)
    {
        foreach (Button btn in List)
        {
            if (btn == CurrentItem)
            {
                btn.image.color = selectedGiftColor;
            }
            else
            {
                btn.image.color = unSelectedGiftColor;
            }
        }
    }
    public void showPriceForSelected(double amount, string id, string urlSelected)
    {
        selectedGiftId = id;
        giftPriceOne.text = amount.ToString();
        // The total is the price times the number of active players at this moment; for example, a
        // price of 50 with 4 active players shows 200.
        buddiescount = tpcontroller.PlayerContainer.GetActivePlayers().Count;
        selectedGiftUrl = urlSelected;
        giftPriceAll.text = (amount * buddiescount).ToString();
    }

    public void SetSelectedGiftOnGiftImage(Sprite giftSprite)
    {
        ImgGift.sprite = giftSprite;
    }


    public void setBtnName(Text name)
    {
        string setname = name.text;
    }

    public void BuyGift(bool IsBuyForTable)
    {
        PlayerDataModel playerData = PlayerConfig.GetPlayerData();
        // The prices are parsed back from the displayed texts, so those texts must hold numbers
        // that Convert.ToDecimal accepts.
        decimal scoreValue = Convert.ToDecimal(playerData.Score);
        string reciversList = String.Empty;
        // Table purchase example: with a score of 500 and a total of 200, the new score of 300 is
        // passed to updateScore as Points and shown on the local player.
        if (IsBuyForTable && scoreValue >= Convert.ToDecimal(giftPriceAll.text))
        {
            scoreValue -= Convert.ToDecimal(giftPriceAll.text);
            GameController.Instance.updateScore("Points", scoreValue.ToString(), string.Empty);
            PlayerController me = tpcontroller.PlayerContainer.GetMePlayer();
            me.SetScore(scoreValue);
            print("::::::::::::::::::__BUY FOR ALL_::::::::::::::::::::::::::::");
            reciversList = "ALL";
        }
        else if (!IsBuyForTable && !String.IsNullOrEmpty(reciverPlayersId) && scoreValue >= Convert.ToDecimal(giftPriceOne.text))
        {
            scoreValue -= Convert.ToDecimal(giftPriceOne.text);
            GameController.Instance.updateScore("Points", scoreValue.ToString(), string.Empty);
            PlayerController me = tpcontroller.PlayerContainer.GetMePlayer();
            me.SetScore(scoreValue);

            print("::::::::::::::::::__BUY FOR" + reciverPlayersId + "_::::::::::::::::::::::::::::");
            reciversList = reciverPlayersId;
        }
        else
        {
            //Chip Not available, or no player to buy for
            print("Dont have enough chips");
            // If both checks fail, the method returns before ClosePopup, so the popup stays open
            // and nothing is posted.
            return;
        }
        ClosePopup();
		if (String.IsNullOrEmpty(reciversList)) {
            return;
        }
        // The receivers value is "ALL" for a table purchase, or the chosen player's id for a
        // single purchase.
        SendDetails sendobj = new SendDetails()
        {
            recivers = reciversList,
            GiftId = selectedGiftId,
            Url = selectedGiftUrl
        };
        JsonFx.Json.JsonWriter writer = new JsonFx.Json.JsonWriter();
        string data = writer.Write(sendobj);
        this.PostNotification(SEND_GIFT, data);

    }
}
