/*
 * Routes UI requests to the popups of one overlay. Notifications registered in Awake and direct
 * calls from other scripts both land in the Show and Hide methods below. Each Show method switches
 * this object on first and then the chosen popup canvas, object or handler, so the root's active
 * flag is the one piece of state they all touch. CloseOverlay and the Hide methods switch this
 * object off again. The buy popup also asks GameController for store data keyed by platform and
 * app version.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class PopupHandler : MonoBehaviour
	{
		/// <summary>
		/// Most popups come as a pair: the Canvas or GameObject that gets switched on, and the
		/// script on it that some methods call before or after showing it.
		/// </summary>
		public Canvas MenuPopup;
		public MenuPopup MenuPopupInstance;
		
		public Canvas ChatPopup;
		public ChatPopup ChatPopupInstance;
		public GameObject QuickChatPopup;
		public QuichChat QuickChatPopupInstance;

		public Canvas InformationPopup;
		public InfoPopup InformationPopupInstance;
		
		public Canvas SettingPopup;
		public SettingsPopup SettingPopupInstance;

		public Canvas AboutPopup;
		public AboutUsPopup AboutUsPopup;

		public Canvas SupportPopup;
		public SupportPopup SupportUsPopup;

		public Canvas BuyPopup;
		public BuyPopup BuyPopupScript;

		public GameObject ComingSoon;

		public GameObject MessagePopupObject;
		public MessagePopupScript MessagePopup;


		public GameObject BotNotAvailabelPopup;
		public GameObject _LeaderboardPopup;
		public BotNotAvailablePopupScript BotNotAvailablePopupScript;
		
		public GameObject PlayerProfilePopupObject;
		public PlayerProfileHandler _PlayerProfileHandler;
		public NotificationPopupHandler _NotificationPopupHandler;

		public BuddyListPopupHandler _BuddyListPopupHandler;
		public GameObject BuddyListPopup;

		public GameObject NotificationPopup;


		public BuddyListPopupHandler _FriendListPopupHandler;
		public GameObject FriendListPopup;


		public DealerListPopupHandler _DealerListPopupHandler;
		public GameObject DealerListPopup;

		/// <summary>
		/// Notification names. A constant's name and its string value do not always match, so
		/// posters and observers should share the constant rather than retype the text.
		/// </summary>
		public const string HideMainOverlay = "HideMainOverlay";
		public const string ShowAboutUsPopup = "ShowAboutUsPopup";
		public const string ShowSupportUsPopup = "ShowSupportUsPopup";
		public const string ShowStorePopup = "ShowStorePopup";
		public const string ShowSettingPopups = "ShowSettingPopup";
		public const string IapErrorMessage = "IapErrorMessage";
		public const string ShowPlayerProfilePopups = "ShowPlayerProfilePopups";

		/// <summary>
		/// Both CLOSE_OVERLAY and HideMainOverlay are routed to CloseOverlay in Awake.
		/// </summary>
		public static readonly string CLOSE_OVERLAY = "PopupHandler.close";
		public static readonly string SHOW_OVERLAY = "PopupHandler.show";
		#region life cycle
		/// <summary>
		/// Observers are added once, at Awake, and removed in OnDestroy, so a closed overlay still
		/// hears every notification, SHOW_OVERLAY included.
		/// </summary>
		void Awake()
		{
			this.AddObserver(CloseOverlay, CLOSE_OVERLAY);
			this.AddObserver(ShowOverlay, SHOW_OVERLAY);
			this.AddObserver(CloseOverlay, HideMainOverlay);
			this.AddObserver(ShowAboutPopup, ShowAboutUsPopup);
			this.AddObserver(ShowSupportPopup, ShowSupportUsPopup);
			this.AddObserver(MenuBuyPopup, ShowStorePopup);
			this.AddObserver(MenuSettingPopup, ShowSettingPopups);
			this.AddObserver(ShowMessagePopupIap, IapErrorMessage);
			this.AddObserver(ShowPlayerProfilePopup, ShowPlayerProfilePopups);
		}
		
		/// <summary>
		/// Mirrors Awake pair for pair, with the same handler and name, so any observer added there
		/// must also be removed here.
		/// </summary>
		void OnDestroy()
		{
			this.RemoveObserver(CloseOverlay, CLOSE_OVERLAY);
			this.RemoveObserver(ShowOverlay, SHOW_OVERLAY);
			this.RemoveObserver(CloseOverlay, HideMainOverlay);
			this.RemoveObserver(ShowAboutPopup,ShowAboutUsPopup);
			this.RemoveObserver(ShowSupportPopup,ShowSupportUsPopup);
			this.RemoveObserver(MenuBuyPopup,ShowStorePopup);
			this.RemoveObserver(MenuSettingPopup, ShowSettingPopups);
			this.RemoveObserver(ShowMessagePopupIap, IapErrorMessage);
			this.RemoveObserver (ShowPlayerProfilePopup, ShowPlayerProfilePopups);
		}
		#endregion
		
		/// <summary>
		/// Switches off only this object; the popup objects under it keep their own active flags.
		/// </summary>
		public void CloseOverlay(object sender, object args)
		{
			this.gameObject.SetActive(false);
		}	
		public void ShowOverlay(object sender, object args)
		{
			this.gameObject.SetActive(true);
		}
		public void MenuSettingPopup(object sender, object args)
		{
			ShowSettingPopup ();
		}
		public void MenuBuyPopup(object sender, object args)
		{
			// The platform label and app version form the store query; on any platform other than
			// Android or iPhone, such as the editor, BuildTarget stays empty.
			String version = Application.version ;
			string BuildTarget = string.Empty;
		     if(Application.platform == RuntimePlatform.Android)
			{
				BuildTarget = "Android";
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				BuildTarget = "iOs";
			}
			GameController.Instance.GetBuyPlane(BuildTarget,version);
			ShowBuyPopup();
		}
		/// <summary>
		/// When DisableSwitchTable is true, the menu script's DisableSwitchTable runs after the
		/// canvas is switched on; false leaves the menu as it is.
		/// </summary>
		public void ShowMenuPopup(bool DisableSwitchTable)
		{
			gameObject.SetActive(true);
			MenuPopup.gameObject.SetActive(true);
			if (DisableSwitchTable) 
			{
				MenuPopupInstance.DisableSwitchTable();
									
			}
		}

		public void ShowChatPopup()
		{

			gameObject.SetActive(true);
			// This activates the quick-chat object, not the ChatPopup canvas.
			QuickChatPopup.gameObject.SetActive(true);
		}

		public void ShowInformationPopup(GameType Type)
		{
			gameObject.SetActive(true);
			// Table values are filled in before the canvas becomes visible.
			InformationPopupInstance.SetValuesTable();
			InformationPopup.gameObject.SetActive(true);
		}
		public void ShowSettingPopup()
		{

			gameObject.SetActive(true);
			SettingPopup.gameObject.SetActive(true);
		}
		public void ShowLeaderBoardPopup()
		{
			
			gameObject.SetActive(true);			
			_LeaderboardPopup.SetActive(true);
		}
		/// <summary>
		/// Closing also sets GameController's leader type back to GLOBAL; ShowLeaderBoardPopup
		/// itself sets no type.
		/// </summary>
		public void HideLeaderBoardPopup()
		{
			gameObject.SetActive(false);			
			_LeaderboardPopup.SetActive(false);
			GameController.Instance.SeLeaderType(LeaderBoardSet.GLOBAL);
		}
		/// <summary>
		/// The popup is shown first, and the store query for this platform and version follows.
		/// </summary>
		public void ShowBuyPopup()
		{
			
			gameObject.SetActive(true);
			BuyPopup.gameObject.SetActive(true);
			String version = Application.version ;
			string BuildTarget = string.Empty;
			
			if(Application.platform == RuntimePlatform.Android)
			{
				BuildTarget = "Android";
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				BuildTarget = "iOs";
			}
			GameController.Instance.GetBuyPlane(BuildTarget,version);
		}
		public void ShowAboutPopup(object sender, object args)
		{
						
			gameObject.SetActive(true);
			AboutPopup.gameObject.SetActive(true);
		}
		public void ShowSupportPopup(object sender, object args)
		{
			
			gameObject.SetActive(true);
			SupportPopup.gameObject.SetActive(true);
		}
		/// <summary>
		/// This switches off the whole overlay as well, so anything else shown on it disappears
		/// too.
		/// </summary>
		public void hideBuyPopup()
		{
			gameObject.SetActive(false);
			BuyPopup.gameObject.SetActive(false);
		}
		/// <summary>
		/// The text is set before Show, so the popup appears already holding it.
		/// </summary>
		public void ShowMessagePopup(string Message)
		{
			gameObject.SetActive(true);
			MessagePopupObject.SetActive(true);
			MessagePopup.SetMessage(Message);
			MessagePopup.Show();
		}
		/// <summary>
		/// The order matters here: hideBuyPopup switches the overlay off, and ShowMessagePopup then
		/// switches it back on with only the message popup added.
		/// </summary>
		public void ShowMessagePopupIap(object sender, object args)
		{
			hideBuyPopup ();
			ShowMessagePopup ("Please download original APK from Play Store");
		}
		   public void ShowBotNotAvailablePopup()
		   {
			gameObject.SetActive(true);
			BotNotAvailabelPopup.gameObject.SetActive(true);
		   }
		public void ComingSoonpopup()
		{
			gameObject.SetActive(true);
			ComingSoon.SetActive(true);
		
		}
		/// <summary>
		/// Like hideBuyPopup, this switches off the whole overlay, not just the coming-soon object.
		/// </summary>
		public void ComingSoonpopupHide()
		{
			gameObject.SetActive(false);
			ComingSoon.SetActive(false);
		}
		/// <summary>
		/// This method and those below hand the display to each popup's own handler script; here
		/// only the overlay root is switched on.
		/// </summary>
		public void ShowPlayerProfilePopup(object sender, object args)
		{
			gameObject.SetActive(true);
			_PlayerProfileHandler.ShowProfilePopup();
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
		public void ShowInviteFriendListPopup()
		{
			gameObject.SetActive(true);
			_FriendListPopupHandler.ShowProfilePopup();
		}
		
		public void ShowDealerListPopup()
		{
			gameObject.SetActive(true);
			_DealerListPopupHandler.ShowDealerPopup();
		}
	}
	
}
