/*
 * Runs the lobby screen of a card game. It binds buttons to table, mini-game, shop and social
 * actions, and it reacts to named notifications that carry server replies for score, bonus,
 * referral, inbox, avatar and purchase. A score reply arrives as "PhotonManager:ScoreReceived".
 * ScoreUpdate then saves it into PlayerConfig, redraws the profile, unlocks the table buttons
 * through IsEnable and runs BonusData, which chooses between a countdown and an immediate redeem
 * request. Background coroutines poll: ReconnectPhoton watches the Photon link, GetBonus repeats
 * user-data requests until the bonus timing is known, and RedeemBonusCoroutines repeats redeem
 * requests while a bonus is due. Table entries end in LoadNextScene, and player values are stored
 * as strings and converted to decimal only for arithmetic and checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using Photon;
using AssemblyCSharp;
using JsonData;
public class ChooseGameSceneScript : BaseScene
{

    /// <summary>
    /// These strings are the notification names this scene registers in OnEnable, so senders must
    /// post exactly these values. GameNotification and OnlineNotification carry an "_OnLobby"
    /// suffix that their field names do not show.
    /// </summary>
    public const string PlayerStaticsData = "PlayerStaticsData";
    public const string UpdateUserData = "UpdateUserData";
    public const string PrivateTableData = "PrivateTableData";
    public const string EnterCodeTableData = "EnterCodeTableData";
    public const string EnterCodeTableResponse = "EnterCodeTableResponse";
    public const string SendInboxRead = "SendInboxRead";
    public const string ReciveInboxResponse = "ReciveInboxResponse";
    public const string RefferalCodeShare = "RefferalCodeShare";
    public const string GetBonusTime = "GetBonusTime";
    public const string RedeemBonus = "RedeemBonus";
    public const string SHOW_POPUP = "ShowPopup";
    public const string HIDE_POPUP = "HidePopup";
    public const string AddBonusData = "AddBonusData";
    public const string BotNotAvailable = "BotNotAvailable";
    public const string OfferData = "OfferData";
    public const string ExitToSeen = "ExitToSeen";
    public const string BeforPurchageClick = "BeforPurchageClick";
    public const string UpdateImage = "UpdateImage";
    public const string UpdateImageProfilePic = "UpdateImageProfilePic";
    public const string VideoBonus = "VideoBonus";
    public const string LoadNext = "LoadNext";
    public const string GameNotification = "GameNotification_OnLobby";
    public const string OnlineNotification = "OnlineNotification_OnLobby";
    public const string UpdateUserScore = "UpdateUserScore";

    public int CoinLimt = 12;
    public Button QuickPlay, RenraDexTable, NoLimitTable, PrivateTableButton, PlatJokerButton, PlayVariationButton, Play_Hi_low, Play_ScratchGame, Play_SlotGame, NoLimittable5000, NoLimittable50000, NoLimittable500000, SpecialOffer;

    public LoginOverlay LoginOverlay;
    public BonusOverlay BonusOverlay;

    public Image UserImage, ChipsIconImg;
    public Text UserName, UserCoin, PoketCoin, UserHamer, BonusTimerText;
    public Text[] NoLimitTableModeText;
    /// <summary>
    /// Cached from GameController.Instance in Start. It is used for the scene attachment and a few
    /// requests, while other calls go through GameController.Instance directly.
    /// </summary>
    private IGameController GameControllerInstance;
    public Button SettingButton, LeaderBoardButton, WeeklyContestButton, BuyCoin, BuyCoinOnProfile, FacebookLoginButton, FreeBounsButton, InboxButton, BonusButton, VipBankButton, ImagePanel, BankPopup, PlayerImageButton;
    public ReconnectPopup ReConnectPopup;
    public ChoosePopScript ChoosePopScripts;
    public FBController FBController;

    /// <summary>
    /// Captured from the Facebook button in Awake so SetUserProfileData can switch back to it for
    /// guest players. The sign-out sprite is assigned in the Inspector instead.
    /// </summary>
    Sprite FbSigninSprite;
    public Sprite FbSignoutSprite;


    /// <summary>
    /// True while a bonus can be redeemed. It gates BonusClick and keeps RedeemBonusCoroutines
    /// looping.
    /// </summary>
    public bool isBonus;
    /// <summary>
    /// isBonusGet stops the GetBonus polling loops once bonus timing has been read. isReverify ends
    /// ReVerifyAppPurchage after one resend. isGift, when true, keeps AddBonusCoin from opening the
    /// gift popup.
    /// </summary>
    public bool isBonusGet, isReverify, isBeforPurchage, isGift;
    public Image GetBonusImg;
    public ScrollRect Scroll;
    /// <summary>
    /// Handles to running coroutines, kept so each can be stopped before a replacement starts. This
    /// keeps one reconnect monitor from CheckForConnection and one bonus countdown from BonusData.
    /// </summary>
    Coroutine ReconnectCoroutine;
    Coroutine BonusCountdown;
    public NativeShare nativeShare;

    public GameObject VariationPanel;
    public GameObject TypeBackgroundPanel, MainPanel, OpenTablePanel, RenraDexTablePanel;
    public Button PlayHukum, PlayMuflis, PlayRoyal, PlayAK47;
    public GameObject HidePanel1, HidePanel2, HidePanel3, HidePanel4;

    public GameObject VariationPopup, hi_lowPopup, ScratchPopup, SlotGamePopup, scratchCardPopup;
    public Image VariationArrow;
    /// <summary>
    /// Scroll world position captured in Start. The variation buttons slide the scroll view back to
    /// it when the variation panel closes.
    /// </summary>
    [HideInInspector]
    public Vector3 ScrollPosition;

    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so Instance is null whenever the lobby is inactive
    /// and callers must check for null.
    /// </summary>
    private static ChooseGameSceneScript instance = null;
    //for get notification and online buddy
    private bool IsEnable;
    public Button Button_Notification, Button_BuddyList, Button_ShareOnFacebook;
    public Text Text_Notification, Text_OnlineBuddy;
    //Open force exit popup
    public GameObject ForceExitPopup;
    /// <summary>
    /// Position, normal scale and enlarged scale of the private-table button, recorded in Start.
    /// </summary>
    Vector3 HighlightPos;
    Vector3 HighlightTransform;
    Vector3 StaticNormalTransform;

    public LeaderboardPopup LeaderBoard;

    /// <summary>
    /// Time.time values at which the chip and hammer animation cycles last restarted. FixedUpdate
    /// measures elapsed time from them.
    /// </summary>
    float startTimeForChipAnim;
    float startTimeForHammerAnim;
    private JsonUtils.AddBuddyResponse _AddBuddyResponse;

    public static ChooseGameSceneScript Instance

    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Registers one handler per notification name, and each AddObserver here has a matching
    /// RemoveObserver in OnDisable. A new pair must be added to both places so a disabled lobby
    /// receives nothing.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        this.AddObserver(UpdateUserprofileData, UpdateUserData);
        this.AddObserver(PrivateTableDataResponse, PrivateTableData);
        this.AddObserver(EnterCodeData, EnterCodeTableData);
        this.AddObserver(EnterCodeDataResponse, EnterCodeTableResponse);
        this.AddObserver(SendInboxReadStatusData, SendInboxRead);
        this.AddObserver(ReciveInboxResponseData, ReciveInboxResponse);
        this.AddObserver(ShareRefferalCode, RefferalCodeShare);
        this.AddObserver(GetBonusRedeemData, RedeemBonus);
        this.AddObserver(HideProgress, HIDE_POPUP);
        this.AddObserver(ShowProgress, SHOW_POPUP);
        // The score reply uses a literal name rather than a constant, so it must match the
        // sender's string exactly.
        this.AddObserver(ScoreUpdate, "PhotonManager:ScoreReceived");
        this.AddObserver(AddBonusCoin, AddBonusData);
        this.AddObserver(ShowBotNotAvailablePopup, BotNotAvailable);
        this.AddObserver(ShowGiftPopup, OfferData);
        this.AddObserver(ShowMessagePopupIap, ExitToSeen);
        this.AddObserver(SendBeforPurchageData, BeforPurchageClick);
        this.AddObserver(UpdateAvtarImage, UpdateImage);
        this.AddObserver(UpdateUserProfileImage, UpdateImageProfilePic);
        this.AddObserver(GetPlayerStaticsData, PlayerStaticsData);
        this.AddObserver(GetVideoBonus, VideoBonus);
        this.AddObserver(LoadNextAfterSelect, LoadNext);
        this.AddObserver(NotificationReceived, GameNotification);
        this.AddObserver(OnlineBuddyNotification, OnlineNotification);
        this.AddObserver(UpdateData, UpdateUserScore);

    }
    /// <summary>
    /// Mirrors OnEnable with the same handler-and-name pairs. A pair that does not match its
    /// OnEnable entry would leave a handler attached to a disabled object.
    /// </summary>
    private void OnDisable()
    {
        instance = null;
        this.RemoveObserver(UpdateUserprofileData, UpdateUserData);
        this.RemoveObserver(PrivateTableDataResponse, PrivateTableData);
        this.RemoveObserver(EnterCodeData, EnterCodeTableData);
        this.RemoveObserver(EnterCodeDataResponse, EnterCodeTableResponse);
        this.RemoveObserver(SendInboxReadStatusData, SendInboxRead);
        this.RemoveObserver(ReciveInboxResponseData, ReciveInboxResponse);
        this.RemoveObserver(ShareRefferalCode, RefferalCodeShare);
        this.RemoveObserver(GetBonusRedeemData, RedeemBonus);
        this.RemoveObserver(HideProgress, HIDE_POPUP);
        this.RemoveObserver(ShowProgress, SHOW_POPUP);
        this.RemoveObserver(ScoreUpdate, "PhotonManager:ScoreReceived");

        this.RemoveObserver(AddBonusCoin, AddBonusData);
        this.RemoveObserver(ShowBotNotAvailablePopup, BotNotAvailable);
        this.RemoveObserver(ShowGiftPopup, OfferData);
        this.RemoveObserver(ShowMessagePopupIap, ExitToSeen);

        this.RemoveObserver(SendBeforPurchageData, BeforPurchageClick);
        this.RemoveObserver(UpdateAvtarImage, UpdateImage);
        this.RemoveObserver(UpdateUserProfileImage, UpdateImageProfilePic);
        this.RemoveObserver(GetPlayerStaticsData, PlayerStaticsData);

        this.RemoveObserver(GetVideoBonus, VideoBonus);

        this.RemoveObserver(LoadNextAfterSelect, LoadNext);

        this.RemoveObserver(NotificationReceived, GameNotification);

        this.RemoveObserver(OnlineBuddyNotification, OnlineNotification);

        this.RemoveObserver(UpdateData, UpdateUserScore);
    }

    /// <summary>
    /// Runs before Start. When the player was kicked from a table for timing out, the force-exit
    /// popup opens at once and stays open until hideExitPopup clears the flag.
    /// </summary>
    void Awake()
    {
        FBController = new FBController();
        FBController.init();
        FbSigninSprite = FacebookLoginButton.GetComponent<Image>().sprite;
        if (GameController.IsKickedPlayerByTimeOut)
        {
            ShowExitPopup();

        }

    }

    /// <summary>
    /// The order of steps matters. The scene is attached to the game controller before any request
    /// is made, and InitViews binds the buttons before the player can tap. The private-table
    /// button's normal scale is also read before it is enlarged.
    /// </summary>
    private void Start()
    {
        // Shows the progress overlay. ScoreUpdate posts HIDE_POPUP once the first score reply has
        // been handled.
        this.PostNotification(SHOW_POPUP);
        FBController = new FBController();
        FBController.init();
        // Keeps the screen from dimming while the lobby is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        IsEnable = false;
        GameControllerInstance = GameController.Instance;
        GameControllerInstance.AttachScene(this);
        // Starts the horizontal scroll view almost at its left edge and records its resting
        // position for MoveOverSeconds.
        Scroll.horizontalNormalizedPosition = 0.01f;
        ScrollPosition = Scroll.transform.position;
        InitViews();
        SetUserProfileData();
        VLog.clearLogFile();
        HighlightPos = PrivateTableButton.transform.position;
        StaticNormalTransform = PrivateTableButton.transform.localScale;
        // Enlarges the button by 0.15 on x and y, and the result is stored as the highlighted
        // scale. For example, a scale of (1, 1, 1) becomes (1.15, 1.15, 1).
        PrivateTableButton.transform.localScale += new Vector3(0.15f, 0.15f, 0);
        HighlightTransform = PrivateTableButton.transform.localScale;
        // Starts the reconnect monitor; its boolean result is not needed here.
        CheckForConnection();

        JsonUtils.CommonUserDataPojo CommonUserDatas = PlayerConfig.GetCommonData();
        JsonUtils.SignUpBenefit[] SignupBenefits = CommonUserDatas.signupbenefit;
        if (SignupBenefits != null && SignupBenefits.Length > 0)
        {
            // Both versions are parsed as decimal numbers, kept to two decimals and compared as
            // floats, so Application.version must parse as a single decimal number. If the app is
            // older than the server value, the update popup opens and the bonus and purchase
            // checks are skipped. An empty server value skips the comparison entirely.
            float ApplicationVersion = (float)Math.Round(double.Parse(Application.version, CultureInfo.InvariantCulture), 2);
            float ServerVersion = string.IsNullOrEmpty(SignupBenefits[0].CurrentVersion) ? 0f : float.Parse(double.Parse(SignupBenefits[0].CurrentVersion, CultureInfo.InvariantCulture).ToString("0.00"));
            if (!string.IsNullOrEmpty(SignupBenefits[0].CurrentVersion) && ApplicationVersion < ServerVersion)
            {
                ChoosePopScripts.ShowUpdatePopup();
            }
            else if (PhotonNetwork.connectedAndReady)
            {
                // Runs only when connected. It starts polling for bonus state and, if a purchase
                // plan id was saved locally, resends that purchase for verification.
                StartCoroutine(GetBonus());
                JsonUtils.IAPDataPojo IAPDataPojos = PlayerConfig.GetIAPData();
                if (IAPDataPojos != null)
                {
                    if (!string.IsNullOrEmpty(IAPDataPojos.PlanId))
                    {
                        StartCoroutine(ReVerifyAppPurchage());
                    }
                }
            }
        }

        // A flag of 1 saved elsewhere shows the bot-unavailable popup once. Resetting the flag to
        // 0 prevents the popup from repeating on later visits.
        if (PlayerConfig.GetBotAvailabilioty() == 1)
        {
            ChoosePopScripts.ShowBotNotAvailablePopup();
            PlayerConfig.SaveBotAvailabilioty(0);
        }

        // The notification badge stays hidden until NotificationReceived reports a positive count.
        Button_Notification.gameObject.SetActive(false);
        // Calls RefreshUserData by name every 5 seconds, starting 5 seconds from now. Because
        // InvokeRepeating takes a string, renaming that method silently stops these calls.
        InvokeRepeating("RefreshUserData", 5, 5);

    }

    /// <summary>
    /// Each call asks the game controller for fresh user data, so repeated calls keep the profile's
    /// chip and hammer values current while the lobby is open.
    /// </summary>
    public void RefreshUserData()
    {
        GameController.Instance.GetUserData();
    }
    /// <summary>
    /// Acts only on resume, when IsPause is false. It restarts bonus polling if the link is ready
    /// and rechecks the connection, which shows the reconnect UI if the link dropped during the
    /// pause.
    /// </summary>
    void OnApplicationPause(bool IsPause)
    {
        if (!IsPause)
        {
            if (PhotonNetwork.connectedAndReady)
            {
                StartCoroutine(GetBonus());
            }
            CheckForConnection();
        }
    }
    public void ShowExitPopup()
    {
        ForceExitPopup.SetActive(true);
    }
    /// <summary>
    /// Clearing the static flag keeps Awake from reopening the popup the next time the lobby loads.
    /// </summary>
    public void hideExitPopup()
    {
        GameController.IsKickedPlayerByTimeOut = false;
        ForceExitPopup.SetActive(false);
    }

    /// <summary>
    /// Checks elapsed time on each physics step. Once more than 3 seconds have passed, the chip
    /// icon effect restarts and its timestamp resets, so the effect fires roughly every 3 seconds.
    /// The hammer timestamp resets on a 2-second cycle.
    /// </summary>
    void FixedUpdate()
    {

        float chipAnimTimer = Time.time - startTimeForChipAnim;
        float hammerAnimTimer = Time.time - startTimeForHammerAnim;
        if (chipAnimTimer > 3)
        {
            startTimeForChipAnim = Time.time;
            StartCoroutine(GameUtils.rotateAndScaleImageEffect(ChipsIconImg.gameObject));

        }
        if (hammerAnimTimer > 2)
        {
            startTimeForHammerAnim = Time.time;
        }
    }
    /// <summary>
    /// Hides the four game-play panels together. The variation buttons call this when they collapse
    /// the variation panel.
    /// </summary>
    public void HideGamePalyPanel()
    {
        HidePanel1.SetActive(false);
        HidePanel2.SetActive(false);
        HidePanel3.SetActive(false);
        HidePanel4.SetActive(false);
    }
    /// <summary>
    /// Binds every lobby button once. Calling this again would add duplicate listeners, and each
    /// tap would then run its handler twice.
    /// </summary>
    void InitViews()
    {
        BankPopup.onClick.AddListener(delegate
        {
        });
        SpecialOffer.onClick.AddListener(ShowSpecialOffer);
        // Reads the table rules entry at index 3 and writes each variation's boot amount into
        // NoLimitTableModeText, which must be at least as long as the variation array. With
        // exactly one variation it runs the direct join flow; otherwise it opens the table list.
        NoLimitTable.onClick.AddListener(() =>
        {
            JsonUtils.CommonUserDataPojo CommonUserDatas = PlayerConfig.GetCommonData();
            JsonUtils.TableInfo[] TableInfos = CommonUserDatas.tablerules;
            int lengths = TableInfos[3].BotVariation.Length;
            JsonUtils._BotVariation[] BotVariation = TableInfos[3].BotVariation;
            for (int i = 0; i < BotVariation.Length; i++)
            {
                // For example, a boot amount of 500 shows "500" on one line and "Chips" on the
                // next.
                NoLimitTableModeText[i].text = BotVariation[i].BootAmount + "\nChips";
            }
            if (lengths == 1)
            {
                // If the variation panel is open, this tap only closes it, hides the game panels
                // and slides the scroll view back; no game starts.
                if (VariationPanel.activeSelf)
                {
                    MainPanel.transform.SetSiblingIndex(3);
                    VariationPanel.SetActive(false);
                    HideGamePalyPanel();
                    TypeBackgroundPanel.SetActive(false);
                    StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
                }
                else if (IsEnable)
                {
                    // Reached only once IsEnable has been set by ScoreUpdate, so the saved score
                    // reflects a server reply.
                    PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                    decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                    UiManagerHiLo.ins.coins = PlayerChips;
                    GameController.Instance.SetGameType(GameType.RENRADEX_TABLE_NORMAL);
                    decimal TableCoin = Convert.ToDecimal(PlayerDataModels.TableCoin);
                    // 200 chips is the minimum for this table. Below it, the message popup opens
                    // and the handler returns before anything is saved.
                    if (PlayerChips < Convert.ToDecimal(200))
                    {
                        ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                        return;
                    }
                    // Compares the number of characters in the chip count with TableCoin. For
                    // example, a score of 123456 has 6 characters, so a TableCoin of 5 opens the
                    // bank popup, while 6 or more lets the player through.
                    if (PlayerChips.ToString().Length > TableCoin)
                    {
                        ChoosePopScripts.ShowBankPopup();
                    }
                    else
                    {
                        // Difference is reset to "0" and saved before the scene loads.
                        PlayerDataModels.Difference = "0";
                        PlayerConfig.SavePlayerData(PlayerDataModels);
                        LoadNextScene();
                    }
                }
            }
            else
            {
                // For zero or several variations, the table list panel opens instead of a direct
                // join.
                OpenTablePanel.SetActive(true);
            }
        });
        QuickPlay.onClick.AddListener(() =>
        {
            // CheckForConnection restarts the reconnect monitor and returns the link state at this
            // moment. A tap while offline therefore shows only the reconnect UI.
            if (CheckForConnection())
            {
                JsonUtils.CommonUserDataPojo CommonUserDatas = PlayerConfig.GetCommonData();
                JsonUtils.TableInfo[] TableInfos = CommonUserDatas.tablerules;
                // Quick play reads table rules index 0. The rest mirrors the no-limit table flow,
                // with the same 200-chip minimum and QuickPlay_TABLE as the game type.
                int lengths = TableInfos[0].BotVariation.Length;
                if (lengths == 1)
                {
                    if (VariationPanel.activeSelf)
                    {
                        MainPanel.transform.SetSiblingIndex(3);
                        VariationPanel.SetActive(false);
                        HideGamePalyPanel();
                        TypeBackgroundPanel.SetActive(false);
                        StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
                    }
                    else if (IsEnable)
                    {
                        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                        decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                        decimal TableCoin = Convert.ToDecimal(PlayerDataModels.TableCoin);
                        GameController.Instance.SetGameType(GameType.QuickPlay_TABLE);
                        if (PlayerChips < Convert.ToDecimal(200))
                        {
                            ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                            return;
                        }
                        if (PlayerChips.ToString().Length > TableCoin)
                        {
                            ChoosePopScripts.ShowBankPopup();
                        }
                        else
                        {
                            PlayerDataModels.Difference = "0";
                            PlayerConfig.SavePlayerData(PlayerDataModels);
                            LoadNextScene();
                        }
                    }
                }
                else
                {
                    OpenTablePanel.SetActive(true);
                }
            }
        });
        RenraDexTable.onClick.AddListener(() =>
        {
            if (CheckForConnection())
            {
                // Sets the game, user and chaal types on the controller, requests the matching
                // table list with the lowercase mode strings below, and opens the panel for that
                // list.
                GameController.Instance.SetGameType(GameType.RENRADEX_TABLE_NORMAL);
                GameController.Instance.SetUserType(UserType.JUNIOR_USER);
                GameController.Instance.SetChaalType(RENRADEXChaalType.NORMAL_CHAAL);
                string Mode = "normal";
                string userType = "junior";
                string cType = "normal";
                GameControllerInstance.GetRenraDexTableList(Mode, userType, cType);
                RenraDexTablePanel.SetActive(true);
            }
        });
        // The three fixed no-limit tables share one shape and differ only in game type and minimum
        // chips: 5000, 50000 and 500000 respectively.
        NoLimittable5000.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
            }
            else if (IsEnable)
            {
                PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                GameController.Instance.SetGameType(GameType.NOLIMIT5000);
                decimal TableCoin = Convert.ToDecimal(PlayerDataModels.TableCoin);
                // For example, a player with 4999 chips is refused here, while one with 5000
                // passes on to the digit-count check.
                if (PlayerChips < Convert.ToDecimal(5000))
                {
                    ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                    return;
                }
                if (PlayerChips.ToString().Length > TableCoin)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerDataModels.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerDataModels);
                    LoadNextScene();
                }
            }
        });
        NoLimittable50000.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
            }
            else if (IsEnable)
            {
                PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                GameController.Instance.SetGameType(GameType.NOLIMIT50000);
                decimal TableCoin = Convert.ToDecimal(PlayerDataModels.TableCoin);
                if (PlayerChips < Convert.ToDecimal(50000))
                {
                    ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                    return;
                }
                if (PlayerChips.ToString().Length > TableCoin)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerDataModels.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerDataModels);
                    LoadNextScene();
                }
            }
        });
        NoLimittable500000.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
            }
            else if (IsEnable)
            {
                PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                GameController.Instance.SetGameType(GameType.NOLIMIT500000);
                decimal TableCoin = Convert.ToDecimal(PlayerDataModels.TableCoin);
                if (PlayerChips < Convert.ToDecimal(500000))
                {
                    ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                    return;
                }
                if (PlayerChips.ToString().Length > TableCoin)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerDataModels.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerDataModels);
                    LoadNextScene();
                }
            }
        });
        
        // These buttons forward directly to the popup and request helpers defined below.
        Button_Notification.onClick.AddListener(ShowNotificationPopups);
        Button_BuddyList.onClick.AddListener(ShowBuddyListPopups);
        Button_ShareOnFacebook.onClick.AddListener(FacebookInvite);
        SettingButton.onClick.AddListener(ShowSettingPopups);
        LeaderBoardButton.onClick.AddListener(GetLeaderBoard);
        WeeklyContestButton.onClick.AddListener(GetWeeklyLeaderBoard);
        BuyCoin.onClick.AddListener(ShowBuyCoin);
        BuyCoinOnProfile.onClick.AddListener(ShowBuyCoin);
        PrivateTableButton.onClick.AddListener(() =>
        {
            ChoosePopScripts.ShowPrivateTablePopup();

        });
        FreeBounsButton.onClick.AddListener(ShowInvitePopup);
        InboxButton.onClick.AddListener(ShowInboxPopup);
        BonusButton.onClick.AddListener(BonusClick);
        // Opens the VIP popup and requests purchase plans for this platform. The id is "Android",
        // "iOs", or empty on any other platform, and it is sent together with the app version.
        VipBankButton.onClick.AddListener(() =>
        {
            ChoosePopScripts.ShowVipPopup();
            String versionName = Application.version;
            string id = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                id = "Android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                id = "iOs";
            }
            GameController.Instance.GetBuyPlane(id, versionName);
        });
        PlatJokerButton.onClick.AddListener(() =>
        {
        });
        // Hi-Lo runs inside this scene. The popup opens and its manager receives the saved chips
        // and hammers as its coin and diamond values; updateValues later copies them back.
        Play_Hi_low.onClick.AddListener(() =>
        {
            VariationPopup.SetActive(false);
            hi_lowPopup.SetActive(true);
            PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
            decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
            print(PlayerChips);
            UiManagerHiLo.ins.coins = PlayerChips; decimal PlayerHammer = Convert.ToDecimal(PlayerDataModels.Hammer);
            UiManagerHiLo.ins.diamond = PlayerHammer;
            print("diamongs in hammer :" + UserHamer.text);
        });
        // Muflis and AK47 act only when the variation panel is open. In the same tap, the panel
        // closes, the game type is set, the 200-chip and digit-count checks run and the scene
        // loads.
        PlayMuflis.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
                PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                GameController.Instance.SetGameType(GameType.MUFLIS_TABLE);
                decimal TableCoin = Convert.ToDecimal(PlayerDataModels.TableCoin);
                if (PlayerChips < Convert.ToDecimal(200))
                {
                    ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                    return;
                }
                if (PlayerChips.ToString().Length > TableCoin)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerDataModels.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerDataModels);
                    LoadNextScene();
                }
            }
        });
        PlayAK47.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
                PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                GameController.Instance.SetGameType(GameType.AK47_TABLE);
                decimal TableCoin = Convert.ToDecimal(PlayerDataModels.TableCoin);
                if (PlayerChips < Convert.ToDecimal(200))
                {
                    ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                    return;
                }
                if (PlayerChips.ToString().Length > TableCoin)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerDataModels.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerDataModels);
                    LoadNextScene();
                }
            }
        });
        // Uses the same close-then-check flow as Muflis, with HUKUM as the game type.
        PlayHukum.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
                PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                GameController.Instance.SetGameType(GameType.HUKUM);
                decimal TableCoin = Convert.ToDecimal(PlayerDataModels.TableCoin);
                if (PlayerChips < Convert.ToDecimal(200))
                {
                    ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                    return;
                }
                if (PlayerChips.ToString().Length > TableCoin)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerDataModels.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerDataModels);
                    LoadNextScene();
                }
                ChoosePopScripts.ShowCommingSoonPopup();
            }
        });
        // Royal checks the 200-chip minimum but sets no game type and loads nothing. A player with
        // enough chips gets the coming-soon popup.
        PlayRoyal.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
                PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
                if (PlayerChips < Convert.ToDecimal(200))
                {
                    ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
                    return;
                }

                ChoosePopScripts.ShowCommingSoonPopup();

            }
        });
        // One button toggles on the saved IsGuest string. A guest ("true" in any letter case)
        // starts Facebook login, and any other player signs out.
        FacebookLoginButton.onClick.AddListener(() =>
        {
            PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
            if (PlayerDataModels.IsGuest.ToLower().Equals("true"))
            {
                FacebookLogin();
            }
            else
            {
                Signout();
            }
        });
        ImagePanel.onClick.AddListener(() =>
        {
            ChoosePopScripts.ShowAvtarPopup();
        });
        PlayerImageButton.onClick.AddListener(() =>
        {
            ChoosePopScripts.ShowPlayerProfilePopup();
        });
        PlayVariationButton.onClick.AddListener(() =>
        {
            VariationPopup.SetActive(true);

        });
        // The scratch card runs in this scene. Its manager gets the saved chips and hammers, and
        // then the card list is requested through the game controller.
        Play_ScratchGame.onClick.AddListener(() =>
        {
            VariationPopup.SetActive(false);
            scratchCardPopup.SetActive(true);
            PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
            decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
            decimal PlayerHammer = Convert.ToDecimal(PlayerDataModels.Hammer);
            ScratchGameManager.ins.setData(PlayerChips, PlayerHammer);
            GameController.Instance.getScratchCardList();
        });
        // Sends a dailybonusslot web RPC carrying the user id before opening the slot popup. The
        // reply is not handled in this method.
        Play_SlotGame.onClick.AddListener(() =>
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("UserId", PlayerConfig.GetPlayerData().UserID);
            PhotonNetwork.WebRpc("dailybonusslot", data);
            VariationPopup.SetActive(false);
            SlotGamePopup.SetActive(true);
        });


    }

    /// <summary>
    /// The order of steps matters. The result overlay closes, the prize is credited through
    /// UpdateScoreOnSlot while SlotController still holds it, and only then is the controller told
    /// the bonus was collected.
    /// </summary>
    public void SLotCollectChips()
    {
        SlotController.ins.resultOverlay.SetActive(false);
        UpdateScoreOnSlot(SlotController.ins.prizeMoney);
        SlotController.ins.bonusCollected();
    }

    /// <summary>
    /// Waits 0.5 seconds, hides the progress overlay, shows loading text and loads the gameplay
    /// scene. The loop body runs once because it ends in break.
    /// </summary>
    public IEnumerator MuflishStart()
    {
        yield return new WaitForSeconds(0.5f);
        this.PostNotification(HIDE_POPUP);
        LoginOverlay.ShowLoadingText("Loading GamePlay...");
        while (true)
        {
            SceneManager.LoadScene("TeenPattiGamePlay");
            yield return new WaitForSeconds(1f);
            LoginOverlay.HideLoadingText();
            break;
        }

    }
    /// <summary>
    /// Waits half a second and then calls LoadNextScene, which adds its own half-second wait.
    /// </summary>
    public IEnumerator Ak47Start()
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            LoadNextScene();
            break;
        }

    }
    /// <summary>
    /// Moves the object linearly from its current position to end. Each frame the lerp fraction is
    /// elapsed time divided by duration, so halfway through the duration the object sits midway.
    /// The last line snaps it exactly to end, because the final frame's fraction stays below 1.
    /// </summary>
    public IEnumerator MoveOverSeconds(GameObject objectToMove, Vector3 end, float seconds)
    {
        seconds = 0.5f;
        float elapsedTime = 0;
        Vector3 startingPos = objectToMove.transform.position;
        while (elapsedTime < seconds)
        {
            objectToMove.transform.position = Vector3.Lerp(startingPos, end, (elapsedTime / seconds));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        objectToMove.transform.position = end;
    }
    /// <summary>
    /// On success, the progress overlay shows and the Facebook id, name, e-mail, picture and friend
    /// ids go to the game controller. The failure callback is empty, so a cancelled login leaves
    /// the lobby unchanged.
    /// </summary>
    public void FacebookLogin()
    {
        FBController.StartFacebookLogin(
            (FacebookId, UserName, Email, ProfilePic, FacebookFriendsIds) =>
            {
                LoginOverlay.ShowProgres();
                GameControllerInstance.FacebookLogin(FacebookId, UserName, Email, ProfilePic, FacebookFriendsIds);
            },
            () =>
            {
            }
        );
    }
    /// <summary>
    /// Destroys the temporary cell objects that SlotController created for the slot popup. The list
    /// that held them is not cleared.
    /// </summary>
    public void onCloseSlotGame()
    {
        foreach (GameObject obj in SlotController.ins.tempCells)
        {
            Destroy(obj);
        }

    }
    /// <summary>
    /// Sets the controller's board type to GLOBAL before the popup opens and hides the three
    /// content sections. The global tab gets the blue sprite and the other tabs get pink ones.
    /// </summary>
    public void GetLeaderBoard()
    {
        GameController.Instance.SeLeaderType(LeaderBoardSet.GLOBAL);
        LeaderBoard.WeeklyObject.SetActive(false);
        LeaderBoard.CurrentWeekObject.SetActive(false);
        LeaderBoard.LedaerboardObject.SetActive(false);
        LeaderBoard.WeeklyContest.GetComponent<Image>().sprite = LeaderBoard.right_Pink;
        LeaderBoard.FriendsButton.GetComponent<Image>().sprite = LeaderBoard.left_Pink;
        LeaderBoard.GlobalButton.GetComponent<Image>().sprite = LeaderBoard.Blue;


        ChoosePopScripts.ShowLeaderBoardPopup();
    }
    /// <summary>
    /// Works like GetLeaderBoard but for WEEKLY. The weekly tab gets the blue right-hand sprite,
    /// and the global tab turns pink.
    /// </summary>
    public void GetWeeklyLeaderBoard()
    {
        GameController.Instance.SeLeaderType(LeaderBoardSet.WEEKLY);
        LeaderBoard.WeeklyObject.SetActive(false);
        LeaderBoard.CurrentWeekObject.SetActive(false);
        LeaderBoard.LedaerboardObject.SetActive(false);
        LeaderBoard.WeeklyContest.GetComponent<Image>().sprite = LeaderBoard.right_blue;
        LeaderBoard.FriendsButton.GetComponent<Image>().sprite = LeaderBoard.left_Pink;
        LeaderBoard.GlobalButton.GetComponent<Image>().sprite = LeaderBoard.Pink;
        ChoosePopScripts.ShowWeeklyLeaderBoardPopup();
    }
    /// <summary>
    /// Logs out of Facebook, wipes all saved player data and returns to the login scene.
    /// </summary>
    public void Signout()
    {
        FBController.Facebooklogout();
        PlayerConfig.Clear();
        SceneManager.LoadScene("login_scene");

    }
    public void ShowSettingPopups()
    {
        ChoosePopScripts.ShowSettingPopup();
    }

    public void ShowNotificationPopups()
    {
        ChoosePopScripts.ShowNotificationPopup();
    }
    public void ShowBuddyListPopups()
    {
        ChoosePopScripts.ShowBuddyListPopup();
    }
    /// <summary>
    /// Uses the same platform id rule as the VIP button ("Android", "iOs" or empty) and sends it
    /// with the app version to request purchase plans.
    /// </summary>
    public void ShowBuyCoin()
    {
        ChoosePopScripts.ShowBuyPopup();
        String versionName = Application.version;
        string id = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            id = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            id = "iOs";
        }
        GameController.Instance.GetBuyPlane(id, versionName);

    }
    /// <summary>
    /// Below 200 saved chips, it shows the buy-chips message and returns. Otherwise it opens the
    /// private-table popup.
    /// </summary>
    public void ShowPrivateTablePopup()
    {
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        decimal PlayerChips = Convert.ToDecimal(PlayerDataModels.Score);
        if (PlayerChips < Convert.ToDecimal(200))
        {
            ChoosePopScripts.ShowMessagePopup("You don't have enough chips to play game. Please buy some chips");
            return;
        }
        ChoosePopScripts.ShowPrivateTablePopup();
    }

    public void ShowInvitePopup()
    {
        ChoosePopScripts.ShowInvitePopup();
    }
    public void ShowInboxPopup()
    {
        ChoosePopScripts.ShowInboxPopup();
        GameController.Instance.GetInbox();
    }
    public void ShowCommingSoonPopupPopup()
    {
        ChoosePopScripts.ShowCommingSoonPopup();
    }
    /// <summary>
    /// Deactivates the GameObject this script is on, which runs OnDisable. Instance becomes null
    /// and every notification handler is removed.
    /// </summary>
    public void hideBuyPopup()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Restarts ReconnectPhoton, stopping the earlier copy first so only one monitor started here
    /// runs. It then reports the link state at this moment without waiting for the monitor.
    /// </summary>
    bool CheckForConnection()
    {
        if (ReconnectCoroutine != null)
        {
            StopCoroutine(ReconnectCoroutine);
        }
        ReconnectCoroutine = StartCoroutine(ReconnectPhoton());
        if (PhotonNetwork.connectedAndReady)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Copies the Hi-Lo manager's coin and diamond texts into the lobby labels, reports them as
    /// Points and Hammer, and saves them locally. It returns early if no Hi-Lo manager exists. The
    /// values travel as display text, so they must be plain numbers for later decimal conversion.
    /// </summary>
    public void updateValues()
    {
        if (UiManagerHiLo.ins==null)
        {
            return;
        }
        UserCoin.text = UiManagerHiLo.ins.totalCoins.text;
        GameController.Instance.updateScore("Points", UserCoin.text, string.Empty);
        UserHamer.text = UiManagerHiLo.ins.diamonds.text;
        GameController.Instance.updateDiamonds("Hammer", UserHamer.text);
        saveDataOnVintageGame(UserCoin.text, UserHamer.text);
    }
    /// <summary>
    /// Overwrites the saved Hammer and Score strings with the given values and persists them.
    /// </summary>
    public void saveDataOnVintageGame(string score, string diamonds)
    {
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        PlayerDataModels.Hammer = diamonds;
        PlayerDataModels.Score = score;
        PlayerConfig.SavePlayerData(PlayerDataModels);
    }
    /// <summary>
    /// Adds the prize to the saved score as decimals; for example, "1500" plus "250" saves "1750".
    /// The raw number is shown and reported with a "SlotGame" tag. Both strings must parse as
    /// decimals.
    /// </summary>
    public void UpdateScoreOnSlot(string prizeMoney)
    {
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        PlayerDataModels.Score = (Convert.ToDecimal(PlayerDataModels.Score) + Convert.ToDecimal(prizeMoney)).ToString();
        PlayerConfig.SavePlayerData(PlayerDataModels);
        UserCoin.text = PlayerDataModels.Score;
        GameController.Instance.updateScore("Points", UserCoin.text, "SlotGame");
    }

    /// <summary>
    /// Single path from the lobby into gameplay, used by the table buttons, RoomJoinSuccess and the
    /// LoadNext notification.
    /// </summary>
    private void LoadNextScene()
    {
        StartCoroutine(MuflishStart());
    }

    /// <summary>
    /// On connection, clears the progress and reconnect UI and starts polling for bonus state
    /// again.
    /// </summary>
    public override void ServerConnected()
    {
        LoginOverlay.HideProgress();
        ReConnectPopup.Hide();
        StartCoroutine(GetBonus());
    }
    /// <summary>
    /// Starts the reconnect monitor, which shows the reconnect popup and retries until the link is
    /// ready.
    /// </summary>
    public override void ServerDisconnected()
    {
        CheckForConnection();
    }
    public override void RoomJoinSuccess()
    {
        LoadNextScene();
    }

    /// <summary>
    /// Runs the base behaviour first. Then the overlay hides, bonus polling restarts if connected,
    /// and the profile is redrawn from saved data.
    /// </summary>
    public override void LoginSuccessfully()
    {
        base.LoginSuccessfully();
        LoginOverlay.HideProgress();
        if (PhotonNetwork.connectedAndReady)
        {
            StartCoroutine(GetBonus());
        }
        SetUserProfileData();
    }
    /// <summary>
    /// Only private-table failures get feedback: the popup closes and a retry message appears.
    /// Failures for other game types are ignored here.
    /// </summary>
    public override void RoomJoinFailure()
    {
        GameType type = GameController.Instance.TypeOfGame;
        if (type == GameType.PRIVATE_TABLE)
        {
            ChoosePopScripts.hidePrivateTablepopup();
            ChoosePopScripts.ShowMessagePopup("Room joined failed. Please try again.");
        }
    }
    /// <summary>
    /// Redraws the profile strip from saved data. The Facebook button shows the sign-in sprite for
    /// guests and the sign-out sprite otherwise. The chip count goes through getCoinsInWord, and
    /// the avatar loads from its URL in a coroutine.
    /// </summary>
    void SetUserProfileData()
    {
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        if (PlayerDataModels.IsGuest.ToLower().Equals("true"))
        {
            FacebookLoginButton.GetComponent<Image>().sprite = FbSigninSprite;
        }
        else
        {
            FacebookLoginButton.GetComponent<Image>().sprite = FbSignoutSprite;
        }
        UserCoin.text = CommonUtils.getCoinsInWord(Convert.ToDecimal(PlayerDataModels.Score));
        UserHamer.text = PlayerDataModels.Hammer;
        UserName.text = PlayerDataModels.UserName;
        StartCoroutine(CommonUtils.SetImageFromURL(PlayerDataModels.ProfilePicUrl, UserImage));
    }

    /// <summary>
    /// Handles an UpdateUserData reply: it closes the buy and invalid-code popups, stores the new
    /// Points and Hammer, and redraws. args must be a GetScorePojo, or the cast throws.
    /// </summary>
    public void UpdateUserprofileData(object sender, object args)
    {
        ChoosePopScripts.hideBuyPopup();
        ChoosePopScripts.hideInvalidPopupPopup();
        JsonUtils.GetScorePojo GetScorePojos = (JsonUtils.GetScorePojo)args;
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        PlayerDataModels.Score = GetScorePojos.Points;
        PlayerDataModels.Hammer = GetScorePojos.Hammer;
        PlayerConfig.SavePlayerData(PlayerDataModels);
        SetUserProfileData();
    }

    /// <summary>
    /// Joins the created private table immediately by name, with empty extra fields, a null
    /// argument and no private mode.
    /// </summary>
    public void PrivateTableDataResponse(object sender, object args)
    {
        ChoosePopScripts.hidePrivateTablepopup();
        JsonUtils.CreatePrivateTable CreatedTable = (JsonUtils.CreatePrivateTable)args;
        VLog.d("PrivateTable", CreatedTable.TableName);
        GameController.Instance.JoinPrivateGame(GameType.PRIVATE_TABLE, CreatedTable.TableName, string.Empty, string.Empty, string.Empty, string.Empty, null, false, PrivateGameMode.NONE);

    }
    /// <summary>
    /// args is the referral code string the player typed. The result comes back as an
    /// EnterCodeTableResponse notification.
    /// </summary>
    public void EnterCodeData(object sender, object args)
    {
        string code = (string)args;
        GameController.Instance.SendReferalCode(code);
    }

    /// <summary>
    /// Maps the reply status to a notification for the code popup. The comparisons are exact and
    /// case-sensitive, so any other status does nothing. Only "Redeemed" also builds a bonus popup
    /// from the offer and total values and plays the collect sound.
    /// </summary>
    public void EnterCodeDataResponse(object sender, object args)
    {
        JsonUtils.RefrralCodeData CodeReply = (JsonUtils.RefrralCodeData)args;
        if (CodeReply.Status.Equals("Invalid Referral Code"))
        {
            this.PostNotification("InvalidCode", CodeReply);
        }
        else if (CodeReply.Status.Equals("Already Redeemed"))
        {
            this.PostNotification("AlreadyRedeem", CodeReply);
        }
        else if (CodeReply.Status.Equals("Redeemed"))
        {
            this.PostNotification("SuccessRedeem", CodeReply);
            JsonUtils.CommonBonusPojo CommonBonusPojos = new JsonUtils.CommonBonusPojo();
            CommonBonusPojos.BonusCoins = CodeReply.OfferCoins;
            CommonBonusPojos.BonusHammer = CodeReply.OfferHammer;
            CommonBonusPojos.TotalCoins = CodeReply.TotalCoins;
            CommonBonusPojos.TotalHammer = CodeReply.TotalHammer;
            ChoosePopScripts.ShowBonusPopups(CommonBonusPojos);
            SoundManager.instance.StartAudioChipCollectSound();
        }
    }

    /// <summary>
    /// Marks the given inbox message as read on the server by its id.
    /// </summary>
    public void SendInboxReadStatusData(object sender, object args)
    {
        JsonUtils.InboxData InboxMessage = (JsonUtils.InboxData)args;
        GameController.Instance.UpdateInboxStatus(InboxMessage.Id);
    }

    /// <summary>
    /// Handles an inbox claim reply. The inbox closes, and the same bonus popup as for a redeemed
    /// referral opens with the offer and total values.
    /// </summary>
    public void ReciveInboxResponseData(object sender, object args)
    {
        ChoosePopScripts.hideInboxPopup();
        JsonUtils.RefrralCodeData InboxReply = (JsonUtils.RefrralCodeData)args;
        JsonUtils.CommonBonusPojo CommonBonusPojos = new JsonUtils.CommonBonusPojo();
        CommonBonusPojos.BonusCoins = InboxReply.OfferCoins;
        CommonBonusPojos.BonusHammer = InboxReply.OfferHammer;
        CommonBonusPojos.TotalCoins = InboxReply.TotalCoins;
        CommonBonusPojos.TotalHammer = InboxReply.TotalHammer;
        ChoosePopScripts.ShowBonusPopups(CommonBonusPojos);
        SoundManager.instance.StartAudioChipCollectSound();
    }
    /// <summary>
    /// Shares a screenshot through the native share plugin, with the saved referral URL as the
    /// text.
    /// </summary>
    public void ShareRefferalCode(object sender, object args)
    {
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        string ShareText = PlayerDataModels.RefferalUrl;
        nativeShare.ShareScreenshotWithText(ShareText);
    }
    /// <summary>
    /// Parses both dates with the current culture. If the next redeem time is still ahead, the
    /// bonus icon hides. Otherwise the bonus is marked available and a redeem request goes out at
    /// once. In both cases isBonusGet is set, which stops the GetBonus loops.
    /// </summary>
    public void GetBonusData(object sender, object args)
    {
        isBonusGet = true;
        JsonUtils.BonusData Bonus = (JsonUtils.BonusData)args;
        DateTime CurrentDate = DateTime.Parse(Bonus.CurrentDate);
        DateTime UpcomingDate = DateTime.Parse(Bonus.UpComingRedeemOn);
        if (CurrentDate < UpcomingDate)
        {
            isBonus = false;
            GetBonusImg.gameObject.SetActive(false);
        }
        else
        {
            isBonus = true;
            BonusTimerText.text = "Get Bonus";
            GetBonusImg.gameObject.SetActive(true);
            GameController.Instance.GetRedeemBonus();
        }
        BonusOverlay.HideProgress();
    }

    /// <summary>
    /// Turns a redeem reply into the bonus popup with the collect sound. GetVideoBonus reuses this
    /// method.
    /// </summary>
    public void GetBonusRedeemData(object sender, object args)
    {
        JsonUtils.BonusData Bonus = (JsonUtils.BonusData)args;
        JsonUtils.CommonBonusPojo CommonBonusPojos = new JsonUtils.CommonBonusPojo();
        CommonBonusPojos.BonusCoins = Bonus.BonusCoins;
        CommonBonusPojos.BonusHammer = Bonus.BonusHammer;
        CommonBonusPojos.TotalCoins = Bonus.TotalCoins;
        CommonBonusPojos.TotalHammer = Bonus.TotalHammer;
        ChoosePopScripts.ShowBonusPopups(CommonBonusPojos);
        SoundManager.instance.StartAudioChipCollectSound();
    }
    /// <summary>
    /// Animates the coin label up by the bonus and clears isBonusGet. It then restarts GetBonus so
    /// the next bonus time is fetched, and it offers the gift popup unless isGift is set.
    /// </summary>
    public void AddBonusCoin(object sender, object args)
    {
        JsonUtils.CommonBonusPojo CommonBonusPojos = (JsonUtils.CommonBonusPojo)args;
        StartCoroutine(AnimateTextSet(CommonBonusPojos));
        isBonusGet = false;
        if (!isGift)
        {
            ShowGetGiftPopup();
        }
        StartCoroutine(GetBonus());
    }
    public void ShowProgress(object sender, object args)
    {
        LoginOverlay.ShowProgres();
    }
    public void HideProgress(object sender, object args)
    {
        LoginOverlay.HideProgress();
    }
    /// <summary>
    /// Counts down from the server's current date to the next redeem time. Now advances by each
    /// frame's deltaTime, so after the first frame the clock is local; a gap of 2 hours 30 minutes
    /// 15 seconds shows "02:30:15". When Now reaches end, the bonus becomes available. The loop
    /// never exits on its own; BonusData stops it before starting another.
    /// </summary>
    public IEnumerator TimeDemo(DateTime Now, DateTime end)
    {
        while (true)
        {

            TimeSpan remaining = end - Now;
            string timeText = string.Format("{0:D2}:{1:D2}:{2:D2}", remaining.Hours, remaining.Minutes, remaining.Seconds);
            if (Now < end)
            {
                isBonus = false;
                BonusTimerText.text = timeText;
                GetBonusImg.gameObject.SetActive(false);
            }
            else
            {
                isBonus = true;
                BonusTimerText.text = "Get Bonus";
                GetBonusImg.gameObject.SetActive(true);
            }
            yield return null;
            Now = Now.Add(TimeSpan.FromSeconds(Time.deltaTime));
        }

    }
    /// <summary>
    /// Waits one frame and does nothing if the link is ready. Otherwise it shows the progress
    /// overlay (connected but not ready) or the reconnect popup (dropped), then loops: once ready
    /// it clears both and exits. While disconnected it calls Reconnect and waits 5 seconds; while
    /// connecting it checks every frame.
    /// </summary>
    public IEnumerator ReconnectPhoton()
    {
        yield return null;
        if (!PhotonNetwork.connectedAndReady)
        {
            if (PhotonNetwork.connected)
            {
                LoginOverlay.ShowProgres();
            }
            else
            {
                ReConnectPopup.Show();
            }
            while (true)
            {
                if (PhotonNetwork.connectedAndReady)
                {
                    LoginOverlay.HideProgress();
                    ReConnectPopup.Hide();
                    break;
                }
                else if (!PhotonNetwork.connected)
                {
                    LoginOverlay.HideProgress();
                    ReConnectPopup.Show();
                    PhotonNetwork.Reconnect();
                    yield return new WaitForSeconds(5f);
                }
                else
                {
                    yield return null;
                }
            }
        }
    }
    /// <summary>
    /// Taps do nothing until a bonus is due.
    /// </summary>
    public void BonusClick()
    {
        if (isBonus)
        {
            StartCoroutine(RedeemBonusCoroutines());
        }
    }
    /// <summary>
    /// Each copy sends a user-data request every 5 seconds while connected and checks every frame
    /// otherwise. Several callers start copies, so more than one can poll at once. All copies stop
    /// once BonusData or GetBonusData sets isBonusGet.
    /// </summary>
    public IEnumerator GetBonus()
    {
        yield return null;
        while (!isBonusGet)
        {
            if (PhotonNetwork.connectedAndReady)
            {
                GameController.Instance.GetUserData();
                yield return new WaitForSeconds(5f);
            }
            yield return null;
        }
    }
    /// <summary>
    /// Repeats the redeem request every 3 seconds while connected. It runs until BonusData,
    /// GetBonusData or TimeDemo clears isBonus.
    /// </summary>
    public IEnumerator RedeemBonusCoroutines()
    {
        yield return null;
        while (isBonus)
        {
            if (PhotonNetwork.connected)
            {
                GameController.Instance.GetRedeemBonus();
                yield return new WaitForSeconds(3f);
            }
            yield return null;
        }
    }
    public IEnumerator GetGiftCoroutines()
    {
        bool status = true;
        yield return null;
        while (status)
        {
            if (PhotonNetwork.connected)
            {
                status = false;
                yield return new WaitForSeconds(3f);
            }
            yield return null;
        }
    }
    /// <summary>
    /// Animates the coin label in steps of a tenth of the bonus. A bonus of 1000 steps by 100 for i
    /// = 1, 101, ..., 901, which is ten frames. The label is then set to the exact sum, but the
    /// saved score and hammers take the server totals rather than this sum. A zero or negative
    /// bonus skips the loop.
    /// </summary>
    public IEnumerator AnimateTextSet(JsonUtils.CommonBonusPojo CommonBonusPojos)
    {
        decimal AddValue = Convert.ToDecimal(CommonBonusPojos.BonusCoins);
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        decimal TableChipsValue = Convert.ToDecimal(PlayerDataModels.Score);
        decimal CurrentValue = Convert.ToDecimal(PlayerDataModels.Score);
        decimal Total = CurrentValue;
        decimal incrementValue = AddValue / 10;
        for (decimal i = 1; i <= AddValue; i += incrementValue)
        {
            Total = Total + incrementValue;
            UserCoin.text = CommonUtils.getCoinsInWord(Total);
            yield return null;
        }
        Total = TableChipsValue + AddValue;
        TableChipsValue = Total;
        UserCoin.text = CommonUtils.getCoinsInWord(Total);
        SoundManager.instance.StartAudioTurnCoinSound();

        PlayerDataModels.Score = CommonBonusPojos.TotalCoins;
        PlayerDataModels.Hammer = CommonBonusPojos.TotalHammer;
        PlayerConfig.SavePlayerData(PlayerDataModels);
    }
    public void ShowBotNotAvailablePopup(object sender, object args)
    {
        ChoosePopScripts.ShowBotNotAvailablePopup();
    }
    /// <summary>
    /// Considers only the first redeem offer, and only when its OfferCoins value is not empty.
    /// </summary>
    public void ShowGetGiftPopup()
    {
        JsonUtils.CommonUserData CommonUserDatas = PlayerConfig.GetCommonUserData();
        if (CommonUserDatas.redeemoffer != null && CommonUserDatas.redeemoffer.Length > 0)
        {
            JsonUtils.GiftPojo GiftPojos = CommonUserDatas.redeemoffer[0];
            if (GiftPojos != null && !string.IsNullOrEmpty(GiftPojos.OfferCoins))
            {
                ChoosePopScripts.ShowGiftPopup(GiftPojos);
                SoundManager.instance.StartAudioChipCollectSound();
            }
        }
    }
    /// <summary>
    /// Shows a gift offer delivered by the OfferData notification and plays the collect sound.
    /// </summary>
    public void ShowGiftPopup(object sender, object args)
    {
        JsonUtils.GiftPojo GiftPojos = (JsonUtils.GiftPojo)args;
        ChoosePopScripts.ShowGiftPopup(GiftPojos);
        SoundManager.instance.StartAudioChipCollectSound();
    }
    /// <summary>
    /// Once connected, resends the saved plan id and receipt and sets isReverify to end the loop.
    /// While the saved plan id is empty, it keeps checking every 2 seconds.
    /// </summary>
    public IEnumerator ReVerifyAppPurchage()
    {
        yield return null;
        while (!isReverify)
        {
            if (PhotonNetwork.connectedAndReady)
            {
                JsonUtils.IAPDataPojo IAPDataPojos = PlayerConfig.GetIAPData();
                if (!string.IsNullOrEmpty(IAPDataPojos.PlanId))
                {
                    GameController.Instance.SendBuyPlane(IAPDataPojos.PlanId, IAPDataPojos.ReceptDetail);
                    isReverify = true;
                }
                yield return new WaitForSeconds(2f);
            }
            yield return null;
        }
    }
    /// <summary>
    /// The ExitToSeen notification wipes saved data and returns to the login scene, like Signout
    /// but without a Facebook logout.
    /// </summary>
    public void ShowMessagePopupIap(object sender, object args)
    {
        PlayerConfig.Clear();
        SceneManager.LoadScene("login_scene");
    }
    /// <summary>
    /// Sends the chosen plan id with an empty receipt. A null or empty id sends nothing, and args
    /// must be a string.
    /// </summary>
    public void SendBeforPurchageData(object sender, object args)
    {
        isBeforPurchage = true;
        string PlanId = (string)args;
        if (!string.IsNullOrEmpty(PlanId))
        {
            GameController.Instance.SendBuyPlane(PlanId, string.Empty);
        }
    }
    /// <summary>
    /// Requests the avatar change and shows progress. UpdateUserProfileImage hides the progress
    /// overlay when the reply is handled.
    /// </summary>
    public void UpdateAvtarImage(object sender, object args)
    {
        JsonUtils.AvtarPojo AvtarPojos = (JsonUtils.AvtarPojo)args;
        GameController.Instance.UpdateUserImage(AvtarPojos.Image);
        LoginOverlay.ShowProgres();
    }
    /// <summary>
    /// Stores the new image URL locally, loads it into the profile image and clears the progress
    /// overlay.
    /// </summary>
    public void UpdateUserProfileImage(object sender, object args)
    {
        ChoosePopScripts.hideAvtarPopup();
        JsonUtils.AvtarPojo AvtarPojos = (JsonUtils.AvtarPojo)args;
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        PlayerDataModels.ProfilePicUrl = AvtarPojos.Image;
        PlayerConfig.SavePlayerData(PlayerDataModels);
        StartCoroutine(CommonUtils.SetImageFromURL(AvtarPojos.Image, UserImage));
        LoginOverlay.HideProgress();
    }
    /// <summary>
    /// Reads the first bonustime entry from the saved common user data and sets isBonusGet so
    /// GetBonus stops. If the next redeem time is ahead, it restarts the countdown (stopping any
    /// earlier one) and offers the gift popup. Otherwise it marks the bonus available and requests
    /// the redeem at once.
    /// </summary>
    public void BonusData()
    {
        JsonUtils.CommonUserData CommonUserDatas = PlayerConfig.GetCommonUserData();
        isBonusGet = true;
        JsonUtils.BonusData Bonus = CommonUserDatas.bonustime[0];
        DateTime CurrentDate = DateTime.Parse(Bonus.CurrentDate);
        DateTime UpcomingDate = DateTime.Parse(Bonus.UpComingRedeemOn);
        if (CurrentDate < UpcomingDate)
        {
            isBonus = false;
            TimeSpan diff = UpcomingDate.Subtract(CurrentDate);
            GetBonusImg.gameObject.SetActive(false);
            if (BonusCountdown != null)
            {
                StopCoroutine(BonusCountdown);
            }
            BonusCountdown = StartCoroutine(TimeDemo(CurrentDate, UpcomingDate));
            isGift = false;
            isGift = true;
            ShowGetGiftPopup();
        }
        else
        {
            isBonus = true;
            BonusTimerText.text = "Get Bonus";
            GetBonusImg.gameObject.SetActive(true);
            GameController.Instance.GetRedeemBonus();
        }
        BonusOverlay.HideProgress();

    }
    /// <summary>
    /// Handles the server score reply. It sets IsEnable, stores the first Score entry's points,
    /// hammers, name, player id and table coins, and redraws the profile. A block popup shows when
    /// IsActive is "false" or IsSessionKey is "0". It then checks the coin-length limit, runs
    /// BonusData, hides the progress overlay and asks for the notification count.
    /// </summary>
    public void ScoreUpdate(object sender, object args)
    {
        IsEnable = true;
        JsonUtils.CommonUserData CommonUserDatas = PlayerConfig.GetCommonUserData();
        JsonUtils.GetScorePojo GetScorePojos = CommonUserDatas.Score[0];
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        PlayerDataModels.Score = GetScorePojos.Points;
        PlayerDataModels.Hammer = GetScorePojos.Hammer;
        PlayerDataModels.UserName = GetScorePojos.Name;
        PlayerDataModels.PlayerId = GetScorePojos.PlayerId;
        PlayerDataModels.TableCoin = GetScorePojos.TableCoin;
        PlayerConfig.SavePlayerData(PlayerDataModels);
        SetUserProfileData();
        if (!string.IsNullOrEmpty(GetScorePojos.IsActive) && GetScorePojos.IsActive.ToLower().Equals("false"))
        {
            ChoosePopScripts.ShowBlockPopup(GetScorePojos.StatusMessage);
        }
        if (!string.IsNullOrEmpty(GetScorePojos.IsSessionKey) && GetScorePojos.IsSessionKey.Equals("0"))
        {
            ChoosePopScripts.ShowBlockPopup(GetScorePojos.SessionError);
        }        
       
        JsonUtils.CommonUserDataPojo CommonData = PlayerConfig.GetCommonData();
        JsonUtils.SignUpBenefit[] SignupBenefits = CommonData.signupbenefit;
        // Counts the characters of the points string against MaxCoinLength minus 2. With
        // MaxCoinLength 12, a points value longer than 10 characters qualifies.
        if (SignupBenefits != null && SignupBenefits.Length > 0 && GetScorePojos.Points.Length > (Convert.ToInt64(SignupBenefits[0].MaxCoinLength)) - 2)
        {
            // The limit popup shows at most once every 5 hours. With no saved time it shows at
            // once; otherwise only when now is more than 5 hours past the saved time. The time is
            // saved and parsed as text with the current culture.
            DateTime getTime = Convert.ToDateTime((String.IsNullOrEmpty(PlayerConfig.GetLimitTime()) ? DateTime.Now.ToString() : PlayerConfig.GetLimitTime()));
            if (String.IsNullOrEmpty(PlayerConfig.GetLimitTime()) || DateTime.Now > getTime.AddHours(5))
            {
                ChoosePopScripts.ShowCoinLimitPopup();
                PlayerConfig.SaveLimitTime(DateTime.Now.ToString());
            }

        }

        BonusData();
        this.PostNotification(ChooseGameSceneScript.HIDE_POPUP);
        GameController.Instance.GetNotificationCount();
    }

    /// <summary>
    /// Video rewards share the redeem reply format, so they go through the same popup.
    /// </summary>
    public void GetVideoBonus(object sender, object args)
    {
        GetBonusRedeemData(sender, args);
    }

    /// <summary>
    /// Lets other scripts start the gameplay scene load by posting the LoadNext notification.
    /// </summary>
    public void LoadNextAfterSelect(object sender, object args)
    {
        LoadNextScene();
    }
    public void ScroolValueChanged()
    {
        float finalPos = 2066;
        float movePos = finalPos / 2;
        Canvas.ForceUpdateCanvases();
        GameObject[] images = GameObject.FindGameObjectsWithTag("movable");
    }
    /// <summary>
    /// Requests special-offer plans with the same platform id rule as the buy buttons, then opens
    /// the offer popup.
    /// </summary>
    public void ShowSpecialOffer()
    {
        String versionName = Application.version;
        string id = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            id = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            id = "iOs";
        }
        GameController.Instance.GetBuySpecialOffer(id, versionName);
        ChoosePopScripts.ShowSpecialOffer();
    }

    /// <summary>
    /// Hands a player statistics reply to the photoandcoins component.
    /// </summary>
    private void GetPlayerStaticsData(object sender, object args)
    {
        JsonUtils.PlayerStatics GetStaticData = (JsonUtils.PlayerStatics)args;
        photoandcoins.Instance.SetProfileStaticsData(GetStaticData);
    }
    /// <summary>
    /// args must be a boxed int. The badge hides first, so a count of zero leaves it hidden; a
    /// positive count shows it, plays its animation and writes the number.
    /// </summary>
    public void NotificationReceived(object sender, object args)
    {
        int count = (int)args;
        Button_Notification.gameObject.SetActive(false);
        if (count > 0)
        {
            Button_Notification.gameObject.SetActive(true);
            Button_Notification.GetComponent<Animator>().Play("notificationbutton1");
            Text_Notification.text = count.ToString();
        }
    }
    /// <summary>
    /// The buddy button's first child serves as its badge. It is shown with the online count and
    /// animation only when the count is positive.
    /// </summary>
    public void OnlineBuddyNotification(object sender, object args)
    {
        int count = (int)args;        
        Button_BuddyList.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        if (count > 0)
        {
            Button_BuddyList.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Button_BuddyList.GetComponent<Animator>().Play("buddybutton1");
            Text_OnlineBuddy.text = count.ToString();

        }
    }
    /// <summary>
    /// Any UpdateUserScore post triggers a fresh user-data request.
    /// </summary>
    public void UpdateData(object sender, object args)
    {
        GameController.Instance.GetUserData();
    }
    

    /// <summary>
    /// Runs only for players logged in with Facebook. Android and iPhone make the same app invite
    /// call with a store link and a preview image, and other platforms only log a message.
    /// </summary>
    public void FacebookInvite()
    {
        if (GameConstants.IsLoginWithFacebook)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                FB.Mobile.AppInvite(
                   new Uri("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en"),
                   new Uri("https://images.example/invite-preview.png"),
                   AppInviteCallback
               );
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FB.Mobile.AppInvite(
                   new Uri("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en"),
                   new Uri("https://images.example/invite-preview.png"),
                  AppInviteCallback
               );
            }
            else
            {
                Debug.Log("Check Your Platfrom!");
            }
        }
    }


    /// <summary>
    /// Logs the raw invite result and changes no state.
    /// </summary>
    private void AppInviteCallback(IAppInviteResult result)
    {
        Debug.Log("Result of invite " + result.RawResult);
    }

    }
