/*
 * Shows one dealer in a dealer list and, when the row is tapped, offers to make that dealer the
 * player's dealer. SetItemValue must run before any tap, because the tap handler reads the dealer
 * it stores. A tap compares the dealer's coin price with the player's score. If the price is too
 * high it posts a chip-validation message. Otherwise it opens a yes/no popup, and the yes action
 * asks GameController to change the dealer and posts notifications that close the popups.
 */
using AssemblyCSharp;
using JsonData;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DealerListItemHandler : MonoBehaviour
{
    public Image Dealer_Photo;
    public Text Dealer_Name;
    public Text Dealer_Amount;

    JsonUtils.DealerList DealerInfo;

    private decimal TransferChips;

	// Use this for initialization
	void Start () {
        // The row's own Button drives selection, so the prefab must carry a Button component or
        // GetComponent returns null and this line throws.
        this.gameObject.GetComponent<Button>().onClick.AddListener(() => {
            SetSeletedDealer();
        });
	}

    public void SetItemValue(JsonUtils.DealerList _DealerInfo)
    {
        DealerInfo = _DealerInfo;
        StartCoroutine(CommonUtils.SetImageFromURL(_DealerInfo.dealeriamge, Dealer_Photo));
        Dealer_Name.text = _DealerInfo.dealername;

        // Only the exact string "0" shows "Free"; any other value is parsed as a decimal, so text
        // that is not a number throws here.
        if (DealerInfo.dealercoins == "0")
        {
            Dealer_Amount.text = "Free";
        }
        else
        {
            Dealer_Amount.text = CommonUtils.getCoinsInWord(Convert.ToDecimal(DealerInfo.dealercoins));
        }
    }

    private void SetSeletedDealer()
    {
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        decimal _PlayerCoins = Convert.ToDecimal(PlayerData.Score);

        if (DealerInfo != null)
        {
            TransferChips = Convert.ToDecimal(DealerInfo.dealercoins);

            // Equal price and balance passes: a price of 500 with a score of 500 goes on to the
            // confirmation popup.
            if (TransferChips > _PlayerCoins)
            {
                // The string matches DealerListPopupHandler.SET_DEALER_SET_VALIDATE_CHIPS, so an
                // enabled dealer popup shows this text in its error label.
                this.PostNotification("set_dealer_set_validate_chips", "You don't have enough chips to set Dealer. Please buy some chips");
            }
            else
            {
                DealerListHandler.Instance.yes_no_popuphandler.showYesNoPopup("Change Dealer", "Do you want to set " + DealerInfo.dealername + " as Dealer?", () =>
                {
                    GameController.Instance.ChangeDealer(PlayerData.UserID, DealerInfo.dealerid, DealerInfo.dealeriamge, DealerInfo.dealercoins);
                    this.PostNotification("dealer_change_request");
                    DealerListHandler.Instance.yes_no_popuphandler.CloseAllDialog();
                    this.PostNotification(DealerListPopupHandler.HIDE_DEALER_POPUP);
                }, () =>
                {
                    Debug.Log("Dealer Change Decline By User!");
                }, true);
            }
        }
        else
        {
            Debug.Log("Dealer Data Not Found!");
        }
    }
}
