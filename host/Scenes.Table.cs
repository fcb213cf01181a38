using System;
using AssemblyCSharp;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>TeenPattiGamePlay: the scripts on its root objects.</summary>
		static SceneObject[] GamePlay => new SceneObject[]
		{
			new SceneObject("TeenPattiGamePlay", true, typeof(TeenPattiController), typeof(TableController), typeof(TeenPattiSceneScript)),
			new SceneObject("PopupOverlay", false, typeof(PopupHandler)),
			new SceneObject("EventMessagePopup", false, typeof(EventMessagePopup)),
			new SceneObject("LoginOverlay", false, typeof(LoginOverlay)),
			new SceneObject("ProgressLoader", false, typeof(ProgressLoader)),
			new SceneObject("SettingPopup", false, typeof(SettingsPopup)),
			new SceneObject("AboutUsPopup", false, typeof(AboutUsPopup)),
			new SceneObject("SupportPopup", false, typeof(SupportPopup)),
			new SceneObject("RemoveCancelPopup", false, typeof(RemoveCancelPopupHandler)),
			new SceneObject("SendChipsPopup", false, typeof(YesNolPopupHandler), typeof(ChipsSendPopupHandler)),
			new SceneObject("BuddyChatPopup", false, typeof(BuddyChatHandler)),
			new SceneObject("JoinGamePopup", false, typeof(JoinGameBuddyHandler)),
			Sounds,
			new SceneObject("DownLoadImg", true, typeof(DownLoadImg)),
			new SceneObject("TeenPattiGamePlay/GiftParent", true),
			new SceneObject("GiftPopup", false, typeof(GiftPopupHandler)),
			new SceneObject("PopupOverlay/QuickChatPopup", false, typeof(QuichChat), typeof(DefaultMessage)),
			new SceneObject("PopupOverlay/PlayerProfilePopup", false, typeof(PlayerProfileHandler)),
			new SceneObject("PopupOverlay/DealerListPopup", false, typeof(DealerListPopupHandler), typeof(DealerListHandler)),
			// the lobby's store, leaderboard, notifications and message popups, under the overlay
			new SceneObject("PopupOverlay/BuyPopup", false, typeof(BuyPopup)),
			new SceneObject("PopupOverlay/LeaderboardPopup", false, typeof(LeaderboardPopup)),
			new SceneObject("PopupOverlay/NotificationPopup", false, typeof(NotificationPopupHandler), typeof(NotificationHandler)),
			new SceneObject("PopupOverlay/MessagePopup", false, typeof(MessagePopupScript)),
		};
	}
}
