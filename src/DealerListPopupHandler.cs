/*
 * Runs the dealer popup, which has the current table dealer's picture, a loading or empty-list
 * message, an error label and tip controls. The tip amount is the static
 * DealerTipButton.DealerTipAmount, so it is shared with DealerTipButton and carries over between
 * openings. The plus button doubles the tip, the minus button halves it with a floor of 10, and
 * both cap it at the player's score. The give-tip button sends the amount through
 * GameController.DealerTip. Other classes reach this popup through notifications using the names
 * declared here.
 */
using AssemblyCSharp;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DealerListPopupHandler : MonoBehaviour
{
    /// <summary>
    /// These names are also posted by DealerListItemHandler and FBFriendListHandler, which is how
    /// those classes drive this popup's labels.
    /// </summary>
    public const string HIDE_LOADING_MESSAGE = "hide_loading_message";
    public const string SHOW_LOADING_MESSAGE = "show_loading_message";
    public const string HIDE_DEALER_POPUP = "hide_dealer_popup";
    public const string SET_DEALER_SET_VALIDATE_CHIPS = "set_dealer_set_validate_chips";

    public Button ButtonClose;
    public Text LoadingMessage;
    public Button ButtonMinus;
    public Button ButtonPlus;
    public Button ButtonGiveTip;
    public Text TextTipAmount;
    public Text Text_ErrorLog;
    public Image Game_Delear;

    /// <summary>
    /// The dealer image and the tip label are reloaded on every enable, so reopening the popup shows
    /// the latest table dealer and the shared tip amount. Observers live only while the popup is
    /// active, so a hidden popup ignores these notifications.
    /// </summary>
    void OnEnable()
    {
        SetGameDealer();
        SetDealerTipamount();

        this.AddObserver(HideLoadingMessage, HIDE_LOADING_MESSAGE);
        this.AddObserver(ShowLoadingMessage, SHOW_LOADING_MESSAGE);
        this.AddObserver(HideDealerPopup, HIDE_DEALER_POPUP);
        this.AddObserver(ValidateChipsValue, SET_DEALER_SET_VALIDATE_CHIPS);
    }

    void OnDisable()
    {
        this.RemoveObserver(HideLoadingMessage, HIDE_LOADING_MESSAGE);
        this.RemoveObserver(ShowLoadingMessage, SHOW_LOADING_MESSAGE);
        this.RemoveObserver(HideDealerPopup, HIDE_DEALER_POPUP);
        this.RemoveObserver(ValidateChipsValue, SET_DEALER_SET_VALIDATE_CHIPS);
    }

    public void ValidateChipsValue(object sender, object args)
    {
        // args is cast to string, so whoever posts this notification must pass the message text as
        // a string.
        string _Message = (string)args;
        Text_ErrorLog.text = _Message;
        Text_ErrorLog.gameObject.SetActive(true);
    }

	// Use this for initialization
	void Start () {
        ButtonClose.onClick.AddListener(() =>
        {
            HideNotificationPopup();
        });

        // Start runs once. Later changes to the shared amount reach the label through OnEnable and
        // the plus, minus and give-tip handlers.
        SetDealerTipamount();
        ButtonMinus.onClick.AddListener(SubtractionInTipAmount);
        ButtonPlus.onClick.AddListener(AdditionInTipAmount);
        ButtonGiveTip.onClick.AddListener(DealerTip);

        // The error label starts hidden; after that the plus and minus buttons and a tip that
        // passes the check hide it again.
        Text_ErrorLog.gameObject.SetActive(false);
	}

    public void SetGameDealer()
    {
        string Path = PlayerConfig.GetTableDealer();
        // A null or empty dealer path leaves whatever image Game_Delear already shows.
        if (!string.IsNullOrEmpty(Path))
        {
            Debug.Log("DealerChangeOnSuccess");
            StartCoroutine(CommonUtils.SetImageFromURL(Path, Game_Delear));
        }
    }

    public void ShowDealerPopup()
    {
        this.gameObject.SetActive(true);
    }

    public void HideNotificationPopup()
    {
        this.gameObject.SetActive(false);
        // Besides hiding itself, the popup posts HideMainOverlay so that the overlay behind it can
        // close as well; HideDealerPopup reaches the same path when a dealer change is confirmed.
        this.PostNotification("HideMainOverlay");
    }

    public void HideLoadingMessage(object sender, object args)
    {
        LoadingMessage.gameObject.SetActive(false);
    }

    public void ShowLoadingMessage(object sender, object args)
    {
        string _Messsage = (string)args;
        LoadingMessage.text = _Messsage;
        LoadingMessage.gameObject.SetActive(true);
    }

    public void HideDealerPopup(object sender, object args)
    {
        HideNotificationPopup();
    }

    private void SetDealerTipamount()
    {
        // Unlike the other tip paths, this writes the plain decimal text without
        // CommonUtils.getCoinsInWord.
        TextTipAmount.text = DealerTipButton.DealerTipAmount.ToString();
    }

    /// <summary>
    /// If the tip is more than the player's chips, it is lowered to the balance, shown, and nothing
    /// is sent. A second press then sends the lowered amount.
    /// </summary>
    private void DealerTip()
    {
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        decimal _PlayerCoins = Convert.ToDecimal(PlayerData.Score);
        // Example: a tip of 1000 with a score of 600 lowers the tip to 600, shows 600 and posts
        // the error, which this popup's own ValidateChipsValue observer puts in Text_ErrorLog.
        if(DealerTipButton.DealerTipAmount > _PlayerCoins)
        {
            DealerTipButton.DealerTipAmount = _PlayerCoins;
            TextTipAmount.text = CommonUtils.getCoinsInWord(DealerTipButton.DealerTipAmount);
            this.PostNotification(SET_DEALER_SET_VALIDATE_CHIPS, "You don't have enough chips to set Dealer. Please buy some chips");
        }
        else
        {
            Text_ErrorLog.gameObject.SetActive(false);
            GameController.Instance.DealerTip(PlayerData.UserID, DealerTipButton.DealerTipAmount.ToString());
        }
        
    }

    private void AdditionInTipAmount()
    {
        Text_ErrorLog.gameObject.SetActive(false);
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        decimal _PlayerCoins = Convert.ToDecimal(PlayerData.Score);
        // The tip is capped first so that a balance that fell since the last press is respected
        // before doubling.
        if (DealerTipButton.DealerTipAmount > _PlayerCoins)
        {
            DealerTipButton.DealerTipAmount = _PlayerCoins;
        }

        // Doubling runs only while the tip is strictly below the balance. Example: with a score of
        // 35, a tip of 10 becomes 20 and then 40, which is capped to 35. A further press changes
        // nothing and leaves the label as it is.
        if (DealerTipButton.DealerTipAmount < _PlayerCoins)
        {
            DealerTipButton.DealerTipAmount = Math.Round(DealerTipButton.DealerTipAmount * 2);
            TextTipAmount.text = DealerTipButton.DealerTipAmount.ToString();

            if (DealerTipButton.DealerTipAmount > _PlayerCoins)
            {
                DealerTipButton.DealerTipAmount = _PlayerCoins;
            }
            // This overwrites the uncapped value written just above, so the label ends up showing
            // the capped amount in coin words.
            TextTipAmount.text = CommonUtils.getCoinsInWord(DealerTipButton.DealerTipAmount);
        }
    }

    private void SubtractionInTipAmount()
    {
        Text_ErrorLog.gameObject.SetActive(false);
        PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
        decimal _PlayerCoins = Convert.ToDecimal(PlayerData.Score);

        // Math.Round on a decimal rounds halves to the even number. Example: 25 becomes 12.5 and
        // then 12, while 15 becomes 7.5, then 8, and the floor below raises it to 10.
        DealerTipButton.DealerTipAmount = Math.Round(DealerTipButton.DealerTipAmount / 2);
        if (DealerTipButton.DealerTipAmount < 10)
        {
            DealerTipButton.DealerTipAmount = 10;
        }

        // The balance cap runs after the floor, so a score below 10 wins: a score of 4 leaves a
        // tip of 4, and a score of 0 leaves 0.
        if (DealerTipButton.DealerTipAmount > _PlayerCoins)
        {
            DealerTipButton.DealerTipAmount = _PlayerCoins;
        }

        TextTipAmount.text = CommonUtils.getCoinsInWord(DealerTipButton.DealerTipAmount);
    }
}
