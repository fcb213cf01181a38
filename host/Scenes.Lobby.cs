using System;
using AssemblyCSharp;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>choose_scene: the scripts on its root objects.</summary>
		static SceneObject[] Lobby => new SceneObject[]
		{
			new SceneObject("ChooseGameScene", true, typeof(ChooseGameSceneScript)),
			new SceneObject("PopupOverlay", false, typeof(ChoosePopScript)),
			new SceneObject("LoginOverlay", false, typeof(LoginOverlay)),
			new SceneObject("BonusOverlay", false, typeof(BonusOverlay)),
			new SceneObject("ProgressLoader", false, typeof(ProgressLoader)),
			new SceneObject("ReconnectPopup", false, typeof(ReconnectPopup)),
			new SceneObject("UpdatePopup", false, typeof(UpdatepopupScript)),
			new SceneObject("BlockUserPopup", false, typeof(BlockPopupScript)),
			new SceneObject("MessagePopup", false, typeof(MessagePopupScript)),
			new SceneObject("RangePopup", false, typeof(RangePopupScript)),
			new SceneObject("BonusPopup", false, typeof(BonusPopupScript)),
			new SceneObject("GiftPopup", false, typeof(GiftPopupScript)),
			new SceneObject("BotNotAvailablePopup", false, typeof(BotNotAvailablePopupScript)),
			new SceneObject("ComingSoonPopup", false, typeof(ComingSoonScript)),
			new SceneObject("SettingPopup", false, typeof(SettingsPopup)),
			new SceneObject("AboutUsPopup", false, typeof(AboutUsPopup)),
			new SceneObject("SupportPopup", false, typeof(SupportPopup)),
			new SceneObject("BuyPopup", false, typeof(BuyPopup)),
			new SceneObject("VipBankPopup", false, typeof(VipBuyScript)),
			new SceneObject("BankPopup", false, typeof(BankPopupScript)),
			new SceneObject("PrivateTablePopup", false, typeof(PrivateTablePopupScript), typeof(CreatePrivateTable), typeof(SliderHandler)),
			new SceneObject("RenraDexTablePanel", false, typeof(RenraDexTableScript), typeof(GetRenraDexTableList)),
			new SceneObject("EnterCodePopup", false, typeof(EnterCodepopupScript)),
			new SceneObject("InboxPopup", false, typeof(InboxPopup), typeof(Defaul)),
			new SceneObject("InvitePopup", false, typeof(InvitePopup)),
			new SceneObject("AvtarPopup", false, typeof(AvtarPopupScript), typeof(AvtarListScript)),
			new SceneObject("PlayerProfilePopup", false, typeof(photoandcoins)),
			new SceneObject("NotificationPopup", false, typeof(NotificationPopupHandler), typeof(NotificationHandler)),
			new SceneObject("BuddyListPopup", false, typeof(BuddyListPopupHandler)),
			new SceneObject("LeaderboardPopup", false, typeof(LeaderboardPopup)),
			new SceneObject("SpecialOfferPopup", false, typeof(SpecialOfferScript)),
			new SceneObject("SlotGamePopup", false, typeof(SlotController)),
			new SceneObject("VideoBonus", true, typeof(AddMobScript)),
			new SceneObject("RemoveCancelPopup", false, typeof(RemoveCancelPopupHandler)),
			new SceneObject("SendChipsPopup", false, typeof(YesNolPopupHandler), typeof(ChipsSendPopupHandler)),
			new SceneObject("BuddyChatPopup", false, typeof(BuddyChatHandler)),
			new SceneObject("JoinGamePopup", false, typeof(JoinGameBuddyHandler)),
			Sounds,
			new SceneObject("DownLoadImg", true, typeof(DownLoadImg)),
			new SceneObject("SceneManagers", true, typeof(SceneManagers)),
			new SceneObject("HiLoPopup", false, typeof(UiManagerHiLo), typeof(ControllerHiLo)) { Values = { ["totalTurns"] = 7 } },
			new SceneObject("ScratchCardPopup", false, typeof(ScratchGameManager)),
			new SceneObject("ScratchCardPopup/Card0", true, typeof(DetectCard), typeof(ScratchController)) { Values = { ["index"] = 0 } },
			new SceneObject("ScratchCardPopup/Card1", true, typeof(DetectCard), typeof(ScratchController)) { Values = { ["index"] = 1 } },
			new SceneObject("ScratchCardPopup/Card2", true, typeof(DetectCard), typeof(ScratchController)) { Values = { ["index"] = 2 } },
			new SceneObject("MaskCamera", true, typeof(MaskCamera)),
		};
	}
}
