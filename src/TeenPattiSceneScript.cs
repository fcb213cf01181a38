/*
 * Drives the Teen Patti game board screen: Start wires the toolbar buttons to popups on
 * PopupHandler, and Escape opens the menu. OnEnable subscribes handlers to named notifications and
 * OnDisable removes the same pairs, so the handlers run only while the object is active. The
 * handlers update badge counts, the cached player data and the scores shown on seats. Several
 * steps call GetComponent for a TeenPattiController on the same GameObject and use its game type
 * and player container.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using JsonData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class TeenPattiSceneScript : MonoBehaviour
{
    public PopupHandler PopHandlerInstance;
    /// <summary>
    /// Notification names; a poster must use the same string for the matching handler here to run.
    /// </summary>
    public const string UpdateUserData = "UpdateUserData";
    public const string GameNotification = "GameNotification_OnGameBoard";
    public const string OnlineNotification = "OnlineNotification_OnLobby";

    public const string Chips_NotificationReceived = "NotificationReceived";
    public const string Chips_NotificationSent = "NotificationSent";
    public Button MenuButton;
    public Button ChatButton;
    public Button InformationButton;
    public Button SettingButton;
    public Button BuyButton;
    public Button LeaderBoard;
    public Button ButtonAddBuddyList;
    public Text Text_Notification;
    public Text Text_OnlineBuddy;
    public Button Button_Notification;
    public Button ButtonBuyChipsOnPlayerProfile;
    private JsonUtils.AddBuddyResponse _AddBuddyResponse;

    /// <summary>
    /// Each AddObserver here has a matching RemoveObserver in OnDisable with the same handler and
    /// name; leaving one out would keep calling into a disabled or destroyed object.
    /// </summary>
    private void OnEnable()
    {
        this.AddObserver(UpdateUserprofileData, TeenPattiSceneScript.UpdateUserData);
        this.AddObserver(ShowMessagePopupIap, "ExitToSeen");
        this.AddObserver(SendBeforPurchageData, "BeforPurchageClick");
        this.AddObserver(NotificationReceived, GameNotification);
        this.AddObserver(OnlineBuddyNotification, OnlineNotification);
        this.AddObserver(Chips_DataReceivedOnGamePlay, Chips_NotificationReceived);
        this.AddObserver(Chips_SentFromGamePlay, Chips_NotificationSent);
    }

    private void OnDisable()
    {
        this.RemoveObserver(UpdateUserprofileData, TeenPattiSceneScript.UpdateUserData);
        this.RemoveObserver(ShowMessagePopupIap, "ExitToSeen");
        this.RemoveObserver(SendBeforPurchageData, "BeforPurchageClick");
        this.RemoveObserver(NotificationReceived, GameNotification);
        this.RemoveObserver(OnlineBuddyNotification, OnlineNotification);
        this.RemoveObserver(Chips_DataReceivedOnGamePlay, Chips_NotificationReceived);
        this.RemoveObserver(Chips_SentFromGamePlay, Chips_NotificationSent);
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        MenuButton.onClick.AddListener(() => { ShowMenuPopup(); });
        Button_Notification.onClick.AddListener(() => { PopHandlerInstance.ShowNotificationPopup(); });
        ChatButton.onClick.AddListener(() => { PopHandlerInstance.ShowChatPopup(); });
        // Fetches the controller on each click, so the information popup follows the current game
        // type.
        InformationButton.onClick.AddListener(() =>
        {
            TeenPattiController Controller = GetComponent<TeenPattiController>();
            PopHandlerInstance.ShowInformationPopup(Controller.GameType);
        });
        SettingButton.onClick.AddListener(() =>
        {
            PopHandlerInstance.ShowSettingPopup();
        });
        LeaderBoard.onClick.AddListener(() => { PopHandlerInstance.ShowLeaderBoardPopup(); });
        ButtonAddBuddyList.onClick.AddListener(() => { PopHandlerInstance.ShowBuddyListPopup(); });
        // Opens the buy popup, then asks for plans with a platform label and the app version;
        // platforms other than Android and iPhone send an empty label.
        BuyButton.onClick.AddListener(() =>
        {
            string ver = Application.version;
            PopHandlerInstance.ShowBuyPopup();
            String tmpstr = String.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                tmpstr = "Android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                tmpstr = "iOs";
            }

            GameController.Instance.GetBuyPlane(tmpstr, ver);
        });
        ButtonBuyChipsOnPlayerProfile.onClick.AddListener(() => { PopHandlerInstance.ShowBuyPopup(); });
        // The badge stays hidden until NotificationReceived gets a count above zero.
        Button_Notification.gameObject.SetActive(false);
        GameController.Instance.GetNotificationCount();
    }

    /// <summary>
    /// Private tables open the menu with true and every other game type with false; without a
    /// controller nothing opens.
    /// </summary>
    void ShowMenuPopup()
    {
        TeenPattiController Controller = GetComponent<TeenPattiController>();
        if (Controller != null)
        {
            switch (Controller.GameType)
            {
                case GameType.PRIVATE_TABLE:


                    PopHandlerInstance.ShowMenuPopup(true);
                    break;

                default:
                    PopHandlerInstance.ShowMenuPopup(false);
                    break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back button arrives as Escape, so it opens the same menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowMenuPopup();
        }
    }

    /// <summary>
    /// args must be a GetScorePojo or the cast throws. Hides the buy popup and saves the new points
    /// and hammer values into the stored player data.
    /// </summary>
    public void UpdateUserprofileData(object sender, object args)
    {
        PopHandlerInstance.hideBuyPopup();

        JsonUtils.GetScorePojo getscoreobject = (JsonUtils.GetScorePojo)args;
        PlayerDataModel mPlayermodel = PlayerConfig.GetPlayerData();
        mPlayermodel.Score = getscoreobject.Points;
        mPlayermodel.Hammer = getscoreobject.Hammer;
        PlayerConfig.SavePlayerData(mPlayermodel);
    }

    /// <summary>
    /// Leaves the Photon room and clears the stored player data before returning to the login
    /// scene.
    /// </summary>
    public void ShowMessagePopupIap(object sender, object args)
    {
        PhotonNetwork.LeaveRoom();

        PlayerConfig.Clear();
        SceneManager.LoadScene("login_scene");
    }

    /// <summary>
    /// A null or empty product ID is ignored.
    /// </summary>
    public void SendBeforPurchageData(object sender, object args)
    {
        var productID = (string)args;
        if (!string.IsNullOrEmpty(productID))
        {
            GameController.Instance.SendBuyPlane(productID, string.Empty);
        }
    }

    /// <summary>
    /// args must be a boxed int. Hiding first means zero or a negative count leaves the badge off;
    /// a count of 3 shows it, plays its animation and displays "3".
    /// </summary>
    public void NotificationReceived(object sender, object args)
    {
        int count = (int)args;
        Button_Notification.gameObject.SetActive(false);
        if (count > 0)
        {
            Button_Notification.gameObject.SetActive(true);
            Button_Notification.GetComponent<Animator>().Play("notificationbutton2");
            Text_Notification.text = count + "";
        }
    }

    /// <summary>
    /// The buddy button's first child serves as its badge, shown only for a count above zero.
    /// </summary>
    public void OnlineBuddyNotification(object sender, object args)
    {
        int count = (int)args;
        ButtonAddBuddyList.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        if (count > 0)
        {
            ButtonAddBuddyList.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            ButtonAddBuddyList.GetComponent<Animator>().Play("buddybutton2");
            Text_OnlineBuddy.text = count + "";
        }
    }

    /// <summary>
    /// args is JSON holding a BuddyGift entry. The local player's seat and the saved data take
    /// ToUserCoin, and every seat whose UserID equals FromUserId takes FromUserCoin. Coin strings
    /// go through Convert.ToInt32, so they must fit the int range or the call throws.
    /// </summary>
    public void Chips_DataReceivedOnGamePlay(object sender, object args)
    {
        VLog.d(GetType().Name.Colored(Colors.darkblue) + "::::::::Chips_DataReceived::::::::::" + args);
        var obj = JsonUtility.FromJson<JsonUtils.BuddyGift_Array>((string)args);
        var data = obj.BuddyGift;
        VLog.d(GetType().Name.Colored(Colors.darkblue) + "::::::::JsonUtils.TransferChips_RPC_GET::::::::::" + data);
        int toUSerID = System.Convert.ToInt32(data.ToUserId);
        decimal toUserCoin = System.Convert.ToInt32(data.ToUserCoin);

        TeenPattiController mainNetworkController = GetComponent<TeenPattiController>();
        PlayerController mainPlayer = mainNetworkController.PlayerContainer.GetMePlayer();
        if (mainPlayer != null)
        {
            mainPlayer.SetScore(toUserCoin);
            PlayerDataModel playerDataToCache = PlayerConfig.GetPlayerData();
            playerDataToCache.Score = toUserCoin.ToString();
            PlayerConfig.SavePlayerData(playerDataToCache);
            VLog.d(GetType().Name.Colored(Colors.darkblue) +
                   "::::::::My Score Update::::::::::::::::::::::::");
        }


        decimal FromUserCoin = System.Convert.ToInt32(data.FromUserCoin);
        // Where yields zero or more seats; each match gets the same balance.
        var availablePlayers = mainNetworkController.PlayerContainer.GetAllAvailablePlayers().Where(_playercontroller =>
            _playercontroller.PlayerData.UserID == data.FromUserId);

        if (availablePlayers != null)
        {
            foreach (var _playercontroller in availablePlayers)
            {
                _playercontroller.SetScore(FromUserCoin);
                VLog.d(GetType().Name.Colored(Colors.darkblue) +
                       "::::::::Sender Score Update::::::::::::::::::::::::");
            }
        }
    }

    /// <summary>
    /// Mirror of the received case, reading a TransferChips_RPC_GET: the local player's seat and
    /// the saved data take FromUserCoin, and every seat whose UserID equals ToUserId takes
    /// ToUserCoin.
    /// </summary>
    public void Chips_SentFromGamePlay(object sender, object args)
    {
        VLog.d(GetType().Name.Colored(Colors.darkblue) + "::::::::Chips_DataReceived::::::::::" + args);
        var data = JsonUtility.FromJson<JsonUtils.TransferChips_RPC_GET>((string)args);

        int FromUserID = System.Convert.ToInt32(data.FromUserId);
        decimal FromUserCoin = System.Convert.ToInt32(data.FromUserCoin);

        TeenPattiController mainNetworkController = GetComponent<TeenPattiController>();
        PlayerController mainPlayer = mainNetworkController.PlayerContainer.GetMePlayer();
        if (mainPlayer != null)
        {
            mainPlayer.SetScore(FromUserCoin);
            PlayerDataModel playerDataToCache = PlayerConfig.GetPlayerData();
            playerDataToCache.Score = FromUserCoin.ToString();
            PlayerConfig.SavePlayerData(playerDataToCache);
            VLog.d(GetType().Name.Colored(Colors.darkblue) +
                   "::::::::My Score Update::::::::::::::::::::::::");
        }


        decimal ToUserCoin = System.Convert.ToInt32(data.ToUserCoin);
        var availablePlayers = mainNetworkController.PlayerContainer.GetAllAvailablePlayers().Where(_playercontroller =>
            _playercontroller.PlayerData.UserID == data.ToUserId);

        if (availablePlayers != null)
        {
            foreach (var _playercontroller in availablePlayers)
            {
                _playercontroller.SetScore(ToUserCoin);
                VLog.d(GetType().Name.Colored(Colors.darkblue) +
                       "::::::::Receiver Score Update::::::::::::::::::::::::");
            }
        }
    }
}
