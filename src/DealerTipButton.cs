/*
 * Holds the static tip amount that DealerListPopupHandler also reads and changes, and sends a tip
 * when pressed.
 */
using AssemblyCSharp;
using UnityEngine;

public class DealerTipButton : MonoBehaviour {

    public static decimal DealerTipAmount;
    public PopupHandler PopHandlerInstance;
    public TableController TableController;

	// Use this for initialization
	void Start () {
	}

    public void DealerTip()
    {
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        decimal _PlayerCoins = System.Convert.ToDecimal(PlayerData.Score);

        // Zero, which is also the value of the static field before anything sets it, becomes 10
        // before the balance check.
        if (DealerTipAmount == 0)
        {
            DealerTipAmount = 10;
        }

        // A tip over the balance is lowered to the balance and a message popup is shown, but
        // nothing is sent; the next press sends the lowered amount.
        if (DealerTipAmount > _PlayerCoins)
        {
            DealerTipAmount = _PlayerCoins;
             PopHandlerInstance.ShowMessagePopup("You don't have enough chips to give Tip to Dealer. Please buy some chips");
        }
        else
        {
            GameController.Instance.DealerTip(PlayerData.UserID, DealerTipAmount.ToString());
        }
    }
}
