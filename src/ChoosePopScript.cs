/*
 * Opens and closes the menu popups through one overlay object. Each Show method switches this
 * GameObject on and then one popup root. Each hide method switches both off. Popups that need
 * content get it from their script component once they are active: a message, a bonus or gift
 * payload, or a block text. A few popups are opened by notifications instead of direct calls. The
 * two leaderboard popups share a reset of three child controls and record which board type is
 * current.
 */
using AssemblyCSharp;
using DG.Tweening;
using JsonData;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

public class ChoosePopScript : MonoBehaviour
{
	// Notifications
	public const string HideMainOverlay = "HideMainOverlay";
    /// <summary>
    /// Notification names. HideMainOverlay, ShowAboutUsPopup, ShowSupportUsPopup,
    /// ShowEnterCodePopup and IapErrorMessage are the five bound to handlers in Awake, so renaming
    /// one changes which posts reach its handler.
    /// </summary>
    public const string ShowAboutUsPopup = "ShowAboutUsPopup";
	public const string ShowSupportUsPopup = "ShowSupportUsPopup";
	public const string ShowEnterCodePopup = "ShowEnterCodePopup";
	public const string ShowBonusPopup = "ShowBonusPopup";
    public const string IapErrorMessage = "IapErrorMessage";


    /// <summary>
    /// Popup roots that the Show and hide methods switch on and off together with this overlay.
    /// Each must be assigned in the Inspector, or the method that uses it throws when it runs.
    /// </summary>
    public Canvas SettingPopup;
	public Canvas BuyPopup;
	public Canvas SupportPopup;
	public GameObject PrivateTablePopup;
	public GameObject MessagePopupObject;
	public Canvas EnterCodePopup;
	public Canvas InboxPopups;
	public GameObject InvitePopups;
	public GameObject ComingSoonPopup;
	public GameObject BonusPoupPopup;
	public GameObject UpdatePopup;
	public GameObject NotBotPopup;
	public GameObject GiftPopup;
	public Canvas VipBankPopup;
	public Canvas RangePopup;
	public GameObject BlockUserPopup;
	public Canvas AvtarPopup;
	public GameObject CoinLimitPopup;
	public Canvas BankPopup;
	public GameObject _LeaderboardPopup;
	public GameObject _LeaderboardPopup_Weekly;
	public GameObject SpecialOffer;
    public GameObject NotificationPopup;
    public GameObject BuddyListPopup;

    public UnityEngine.UI.Button popupBgLayer;

	/// <summary>
	/// Script components on the popups, used where a popup needs data or runs its own show logic
	/// rather than a plain SetActive.
	/// </summary>
	public SettingsPopup PopSetting;
	public BuyPopup BuyPopups ;
	public AboutUsPopup AboutUsPopup;
	public SupportPopup SupportUsPopup;
	public MessagePopupScript MessagePopup;
	public PrivateTablePopupScript PrivateTablePopupScript;
	public EnterCodepopupScript EnterCodepopupScript;
	public InboxPopup InboxPopupScript;
	public InvitePopup InvitePopup;
	public ComingSoonScript CommingSoonScript;
	public BonusPopupScript BonusPopupScript;
	public UpdatepopupScript UpdatepopupScript;
	public BotNotAvailablePopupScript BotNotAvailablePopupScript;
	public GiftPopupScript GiftPopupScript;
	public VipBuyScript VipBuyScript;
	public RangePopupScript RangePopupScript;
	public BlockPopupScript BlockPopupScript;
	public AvtarPopupScript AvtarPopupScript;
	public BankPopupScript BankPopupScript;
    public photoandcoins PlayerProfilePopup;
    public NotificationPopupHandler _NotificationPopupHandler;
    public BuddyListPopupHandler _BuddyListPopupHandler;


    void Start () 
	{
	}
	
	void Update () 
	{
	}

	/// <summary>
	/// Handlers are registered once, at Awake, so a hidden overlay still hears the notifications that
	/// show it again, and each one has a matching RemoveObserver in OnDestroy. Keep the two lists in
	/// step so no handler outlives the object.
	/// </summary>
	void Awake()
	{
		this.AddObserver(HideMainOverlays, HideMainOverlay);	
        this.AddObserver(ShowAboutPopup, ShowAboutUsPopup);
		this.AddObserver(ShowSupportPopup, ShowSupportUsPopup);
		this.AddObserver(ShowEnterCodePopups, ShowEnterCodePopup);
        this.AddObserver(ShowMessagePopupIap, IapErrorMessage);
    }

	void OnDestroy()
	{
		this.RemoveObserver(HideMainOverlays, HideMainOverlay);	
        this.RemoveObserver(ShowAboutPopup, ShowAboutUsPopup);
		this.RemoveObserver(ShowSupportPopup, ShowSupportUsPopup);
		this.RemoveObserver(ShowEnterCodePopups, ShowEnterCodePopup);
        this.RemoveObserver(ShowMessagePopupIap, IapErrorMessage);
    }

    /// <summary>
    /// Shared order for the Show methods: the overlay is switched on first, then the single popup
    /// named in the method. Other popups keep whatever active state they already had.
    /// </summary>
    public void ShowSettingPopup()
	{
		gameObject.SetActive(true);
		SettingPopup.gameObject.SetActive(true);
	}

	public void ShowBankPopup()
	{
		gameObject.SetActive(true);
		BankPopup.gameObject.SetActive(true);
	}

    /// <summary>
    /// The profile, notification and buddy list popups are opened through their handler's
    /// ShowProfilePopup rather than by SetActive here, so their opening logic is in that handler.
    /// </summary>
    public void ShowPlayerProfilePopup()
    {
        gameObject.SetActive(true);
        PlayerProfilePopup.ShowProfilePopup();
    }

    public void ShowNotificationPopup()
    {
        gameObject.SetActive(true);
        _NotificationPopupHandler.ShowProfilePopup();
    }

    public void ShowBuddyListPopup()
    {
        gameObject.SetActive(true);
        _BuddyListPopupHandler.ShowProfilePopup();
    }

    /// <summary>
    /// Handler for the ShowEnterCodePopup notification; sender and args are not read.
    /// </summary>
    public void ShowEnterCodePopups(object sender,object args)
	{
		gameObject.SetActive(true);
		this.EnterCodePopup.gameObject.SetActive(true);
	}


	public void ShowCommingSoonPopup()
	{
		gameObject.SetActive(true);
		ComingSoonPopup.gameObject.SetActive(true);
	}

	public void ShowBuyPopup()
	{
		gameObject.SetActive(true);
		this.BuyPopup.gameObject.SetActive(true);
	}

	public void ShowCoinLimitPopup()
	{
		gameObject.SetActive(true);
		CoinLimitPopup.gameObject.SetActive(true);
	}

	/// <summary>
	/// The GetAvtarList notification is posted only after the avatar popup is active.
	/// </summary>
	public void ShowAvtarPopup()
	{
		gameObject.SetActive(true);
		AvtarPopup.gameObject.SetActive(true);
		this.PostNotification("GetAvtarList");
	}

	/// <summary>
	/// Hiding switches off the whole overlay, not just this popup, so any other popup opened
	/// through the overlay is hidden with it.
	/// </summary>
	public void hideBuyPopup()
	{
		gameObject.SetActive(false);
		this.BuyPopup.gameObject.SetActive(false);
	}

	public void hideInvalidPopupPopup()
	{
		gameObject.SetActive(false);
		MessagePopupObject.gameObject.SetActive(false);
	}

	public void hideAvtarPopup()
	{
		gameObject.SetActive(false);
		AvtarPopup.gameObject.SetActive(false);
	}

	public void ShowInvitePopup()
	{
		gameObject.SetActive(true);
		InvitePopups.gameObject.SetActive(true);
	}

	public void ShowSpecialOffer(){
		gameObject.SetActive(true);
		SpecialOffer.SetActive (true);
	}

	public void HideSpecialOffer(){
		gameObject.SetActive(false);
		SpecialOffer.SetActive (false);
	}

	public void ShowInboxPopup()
	{
		gameObject.SetActive(true);
		InboxPopups.gameObject.SetActive(true);
	}

	/// <summary>
	/// Both boards are switched off first, so only the friend-list board ends up active. Switching
	/// it off and on again makes Unity run its OnEnable even if it was already open.
	/// </summary>
	public void ShowLeaderBoardPopup()
	{
		gameObject.SetActive(true);
		_LeaderboardPopup_Weekly.SetActive (false);
		_LeaderboardPopup.SetActive (false);
		// The type is set before the board is activated, so code that runs on activation already
		// sees it. The three children of child 2 are then switched off, so the board opens with
		// them hidden. GetChild throws if the hierarchy has fewer children.
		GameConstants.LEADERBOARD_TYPE = GameConstants.LEADERBOARD_FRIENDLIST; //ToLeader board type Now
		(_LeaderboardPopup.transform.GetChild (2)).gameObject.transform.GetChild (0).gameObject.SetActive (false);
		(_LeaderboardPopup.transform.GetChild (2)).gameObject.transform.GetChild (1).gameObject.SetActive (false);
		(_LeaderboardPopup.transform.GetChild (2)).gameObject.transform.GetChild (2).gameObject.SetActive (false);
		_LeaderboardPopup.SetActive (true);

	}

	/// <summary>
	/// The weekly version of ShowLeaderBoardPopup: same steps, with the weekly type and the weekly
	/// board's child 2 reset instead.
	/// </summary>
	public void ShowWeeklyLeaderBoardPopup()
	{
		GameConstants.LEADERBOARD_TYPE = GameConstants.LEADERBOARD_WEEKLY; //ToLeader board type Now
		gameObject.SetActive(true);
		_LeaderboardPopup_Weekly.SetActive (false);
		_LeaderboardPopup.SetActive (false);
		(_LeaderboardPopup_Weekly.transform.GetChild (2)).gameObject.transform.GetChild (0).gameObject.SetActive (false);
		(_LeaderboardPopup_Weekly.transform.GetChild (2)).gameObject.transform.GetChild (1).gameObject.SetActive (false);
		(_LeaderboardPopup_Weekly.transform.GetChild (2)).gameObject.transform.GetChild (2).gameObject.SetActive (false);
		_LeaderboardPopup_Weekly.SetActive (true);

	}

	/// <summary>
	/// Clears the same three children as on opening, so the board is in its reset state the next
	/// time it is shown.
	/// </summary>
	public void HideLeaderBoardPopup()
	{
		gameObject.SetActive(false);
		_LeaderboardPopup.SetActive (false);
		(_LeaderboardPopup.transform.GetChild (2)).gameObject.transform.GetChild (0).gameObject.SetActive (false);
		(_LeaderboardPopup.transform.GetChild (2)).gameObject.transform.GetChild (1).gameObject.SetActive (false);
		(_LeaderboardPopup.transform.GetChild (2)).gameObject.transform.GetChild (2).gameObject.SetActive (false);
		// After closing, the controller is set back to the GLOBAL board type; the weekly hide
		// below sets WEEKLY instead.
		GameController.Instance.SeLeaderType (LeaderBoardSet.GLOBAL);
	}

	public void HideLeaderBoardPopup_Weekly()
	{
		gameObject.SetActive(false);
		_LeaderboardPopup_Weekly.SetActive (false);
		(_LeaderboardPopup_Weekly.transform.GetChild (2)).gameObject.transform.GetChild (0).gameObject.SetActive (false);
		(_LeaderboardPopup_Weekly.transform.GetChild (2)).gameObject.transform.GetChild (1).gameObject.SetActive (false);
		(_LeaderboardPopup_Weekly.transform.GetChild (2)).gameObject.transform.GetChild (2).gameObject.SetActive (false);
		GameController.Instance.SeLeaderType (LeaderBoardSet.WEEKLY);
	}
  
	public void ShowUpdatePopup(){
		gameObject.SetActive(true);
		UpdatePopup.gameObject.SetActive(true);
	}

	public void hideInboxPopup()
	{
		gameObject.SetActive(false);
		InboxPopups.gameObject.SetActive(false);
	}

	/// <summary>
	/// Handler for HideMainOverlay. Only the overlay is switched off. Popups inside keep their own
	/// active flag, and no Show method clears the flags of popups other than its own.
	/// </summary>
	public void HideMainOverlays(object sender,object args)
	{
		gameObject.SetActive(false);
	}

	public void ShowAboutPopup(object sender,object args)
    {
		gameObject.SetActive(true);
		this.AboutUsPopup.gameObject.SetActive(true);
	}

	public void ShowSupportPopup(object sender,object args)
	{
		gameObject.SetActive(true);
		this.SupportPopup.gameObject.SetActive(true);
	}

	public void ShowPrivateTablePopup()
	{
		gameObject.SetActive(true);
		PrivateTablePopup.SetActive (true);
	}

	public void hidePrivateTablepopup()
	{
		gameObject.SetActive(false);
		PrivateTablePopup.SetActive (false);
	}

	/// <summary>
	/// Handler for IapErrorMessage. Both hides switch the overlay off, and ShowMessagePopup
	/// switches it back on. The two hides must therefore come before the show, or the message would
	/// be hidden straight away.
	/// </summary>
	public void ShowMessagePopupIap(object sender,object args)
	{
		hideBuyPopup ();
		HideVipPopup ();
		ShowMessagePopup ("Please download original APK from Play Store");
	}
	/// <summary>
	/// The text is set before Show so the popup appears with the new message rather than the
	/// previous one.
	/// </summary>
	public void ShowMessagePopup(string Message)
	{
		gameObject.SetActive(true);
		MessagePopupObject.SetActive (true);
		this.MessagePopup.SetMessage (Message);
		this.MessagePopup.Show ();
	}

	/// <summary>
	/// The bonus payload is handed to the popup script only after the popup is active;
	/// ShowGiftPopup uses the same order.
	/// </summary>
	public void ShowBonusPopups(JsonUtils.CommonBonusPojo CommonBonusPojo)
    {
		gameObject.SetActive(true);
		BonusPoupPopup.gameObject.SetActive(true);
		this.BonusPopupScript.SetMessage (CommonBonusPojo);
	}

	public void ShowBotNotAvailablePopup()
	{
		gameObject.SetActive(true);
		NotBotPopup.gameObject.SetActive (true);
	}

	public void ShowGiftPopup(JsonUtils.GiftPojo data)
	{
		gameObject.SetActive(true);
		GiftPopup.gameObject.SetActive(true);
		this.GiftPopupScript.SetMessage (data);
	}

	public void ShowVipPopup()
	{
		gameObject.SetActive(true);
		VipBankPopup.gameObject.SetActive(true);
	}

	public void HideVipPopup()
	{
		gameObject.SetActive(false);
		VipBankPopup.gameObject.SetActive(false);
	}

	public void ShowRangePopup()
	{
		gameObject.SetActive(true);
		RangePopup.gameObject.SetActive(true);
	}

	/// <summary>
	/// Same sequence as ShowMessagePopup, applied to the block popup: activate, set the text, then
	/// Show.
	/// </summary>
	public void ShowBlockPopup(string Message)
	{
		gameObject.SetActive(true);
		BlockUserPopup.SetActive (true);
		this.BlockPopupScript.SetMessage (Message);
		this.BlockPopupScript.Show ();
	}

}
