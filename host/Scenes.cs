using System;
using System.Collections.Generic;
using AssemblyCSharp;

namespace Host
{
	/// <summary>
	/// One object of a scene: its name ("Parent/Name" puts it under an object listed before it), the scripts it
	/// carries, and whether it starts active.
	/// </summary>
	public class SceneObject
	{
		public string Name;
		public Type[] Scripts;
		public bool Active = true;
		/// <summary>Inspector values of its scripts' fields: "Field" → the value; for a Text field its text, for an Image field its sprite's name.</summary>
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
		public SceneObject(string name, bool active, params Type[] scripts) { Name = name; Active = active; Scripts = scripts; }
	}

	/// <summary>
	/// The scene table: what a scene file would hold. For each scene, the scripts on its root objects;
	/// where a job needs them, which object a serialized field holds.
	/// </summary>
	public static partial class Scenes
	{
		public const string First = "splash_scene";

		/// <summary>Scene names by build index (SceneManager.LoadScene(int)).</summary>
		public static readonly string[] BuildOrder = { "splash_scene", "hilow_scene", "tapcard_scene", "login_scene", "choose_scene", "TeenPattiGamePlay" };

		public static readonly Dictionary<string, SceneObject[]> Table = new Dictionary<string, SceneObject[]>
		{
			["splash_scene"] = new[]
			{
				new SceneObject("GameController", true, typeof(GameController)),
				new SceneObject("PhotonManager", true, typeof(PhotonManager)),
				new SceneObject("SplashScene", true, typeof(SplashSceneScript)),
			},
			["login_scene"] = Login,
			["choose_scene"] = Lobby,
			["TeenPattiGamePlay"] = GamePlay,
			["hilow_scene"] = HiLow,
			["tapcard_scene"] = TapCard,
		};

		/// <summary>The sound object of the login, lobby and table scenes, with its clips (blank placeholders, named as sound files).</summary>
		static SceneObject Sounds => new SceneObject("SoundManager", true, typeof(SoundManager))
		{
			Values = { ["ClickSound"] = "click", ["ChipCollectSound"] = "chip_collect", ["SideShowAcDcSound"] = "sideshow", ["TimeUpSound"] = "time_up",
				["TurnCoinSound"] = "turn_coin", ["MyPackSound"] = "pack", ["SimpleShowSound"] = "show", ["HammerSound"] = "hammer",
				["SeenByOtherSound"] = "seen", ["OtherWinnerSound"] = "winner" }
		};

		/// <summary>
		/// Fields ("Type.Field", Type or a base of it) that hold their own object rather than the scene's one
		/// instance of their type, with the other scripts that object carries.
		/// </summary>
		public static readonly Dictionary<string, Type[]> Own = new Dictionary<string, Type[]>
		{
			// TeenPattiGamePlay: seven distinct seats, each with its own views
			["TeenPattiController.PlayerController0"] = new[] { typeof(DisabledState) },
			["TeenPattiController.PlayerController1"] = new[] { typeof(DisabledState) },
			["TeenPattiController.PlayerController2"] = new[] { typeof(DisabledState) },
			["TeenPattiController.PlayerController3"] = new[] { typeof(DisabledState) },
			["TeenPattiController.PlayerController4"] = new[] { typeof(DisabledState) },
			["TeenPattiController.PlayerController5"] = new[] { typeof(DisabledState) },
			["TeenPattiController.PlayerController6"] = new[] { typeof(DisabledState) },
			["PlayerController.ChaalAmountView"] = new Type[0],
			["PlayerController.WinnerSparkleImage"] = new[] { typeof(StarImageScript) },
			["PlayerController.WaveView"] = new[] { typeof(PlayerTimer) },
			["PlayerController.Game_InvitePanel"] = new[] { typeof(InviteButtonHandler) },
			["PlayerController.WinnerWheal"] = new Type[0],
			["TableController.ChatView0"] = new Type[0],
			["TableController.ChatView1"] = new Type[0],
			["TableController.ChatView2"] = new Type[0],
			["TableController.ChatView3"] = new Type[0],
			["TableController.ChatView4"] = new Type[0],
			["TableController.ChatView5"] = new Type[0],
			["TableController.ChatView6"] = new Type[0],
			["TableController.DealerMessageView"] = new Type[0],
			["TableController.ImageCheckChaal"] = new Type[0],
			["TableController.ImageCheckPack"] = new Type[0],
			["TableController.ImageCheckShow"] = new Type[0],
			["TableController.PotPanel"] = new Type[0],
			["TableController.AnimPotPanel"] = new[] { typeof(PotPanelPlaceholder) },
			["TableController.ButtonDealerTip"] = new[] { typeof(DealerTipButton) },
			["TableController.ButtonDealerChange"] = new[] { typeof(DealerButton) },
			// the store popup's tabs, each a plan list
			["BuyPopup.CoinListPanel"] = new[] { typeof(BuyListScript) },
			["BuyPopup.DiamondListPanel"] = new[] { typeof(VipBuyListScript) },
			// The buddy popup's three tabs; at the table, the buddy list and the invite list are two popups under the overlay
			["BuddyListPopupHandler.AddBuddyList"] = new[] { typeof(BuddyListHandler) },
			["BuddyListPopupHandler.FriendList"] = new[] { typeof(FBFriendListHandler) },
			["BuddyListPopupHandler.BlockBuddyList"] = new[] { typeof(BlockBuddyListHandler) },
			["JoinGameBuddyHandler.Info_Dialog"] = new[] { typeof(InfoPopup_Handler) },
			["PopupHandler._BuddyListPopupHandler"] = new Type[0],
			["PopupHandler._FriendListPopupHandler"] = new Type[0],
		};

		/// <summary>Prefab fields ("Type.Field", Type or a base of it): the scripts the prefab carries. Instantiate makes live copies.</summary>
		public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
		{
			["GetRenraDexTableList.TableView"] = new[] { typeof(SetTableData) },
			["SpecialOfferScript.prefeb"] = new[] { typeof(UnityEngine.UI.Button), typeof(BuySpecialOffer) },
			["SlotController.cellPrefab"] = new[] { typeof(UnityEngine.UI.Image) },
			["AvtarListScript.CellPrefab"] = new[] { typeof(AvtarImageScript) },
			["Defaul.CellPrefab"] = new[] { typeof(NotificationListItemScript) },
			["LeaderboardPopup.CellPrefab"] = new[] { typeof(LeaderBoardCellDataSet) },
			["NotificationHandler.BuddyRequestPrefeb"] = new[] { typeof(NotificationItem_AddBuddy) },
			["NotificationHandler.MessageNotificationPrefeb"] = new[] { typeof(NotificationItem_Message) },
			["NotificationHandler.JoinGamePrefeb"] = new[] { typeof(NotificationItem_JoinGame) },
			// TeenPattiGamePlay: the rows of the preset chat messages, the gift types and gifts, and the dealers
			["DefaultMessage.CellPrefab"] = new[] { typeof(DefaultMessageText), typeof(UnityEngine.UI.Button) },
			["GiftPopupHandler.PrefabGiftType"] = new[] { typeof(GiftTypeHandler), typeof(UnityEngine.UI.Button) },
			["GiftPopupHandler.GiftItemPrefab"] = new[] { typeof(GiftItemHandler), typeof(UnityEngine.UI.Button) },
			["DealerListHandler.DealerImagePrefeb"] = new[] { typeof(DealerListItemHandler), typeof(UnityEngine.UI.Button) },
			["BuddyListHandler.AddBuddyPrefeb"] = new[] { typeof(BuddyListItemHandler) },
			["BlockBuddyListHandler.BlockBuddyPrefeb"] = new[] { typeof(BlockBuddyListItemHandler) },
			["FBFriendListHandler.FBFriendPrefeb"] = new[] { typeof(FBFriendListItemHandler) },
		};

		/// <summary>Array and list fields ("Type.Field") with their length: each element a blank placeholder (a script on its own object).</summary>
		public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
		{
			["UiManagerScratch.cards"] = 5,
			["UiManagerScratch.resultCards"] = 5,
			["UiManagerScratch.resultCoins"] = 5,
		};

		/// <summary>Fields that hold a component of the object another field of the same script holds: "Type.Field" → "OtherField".</summary>
		public static readonly Dictionary<string, string> SameObject = new Dictionary<string, string>
		{
			["PlayerController.ShowAnimation"] = "CardAnimator",
			["PopupHandler.MenuPopupInstance"] = "MenuPopup",
			// the bet field's text component, which the Hi-Lo games read as the bet
			["UiManagerHiLo.inputBet"] = "betAmount",
			["HiLowManager.inputBet"] = "betAmount",
			["PopupHandler.InformationPopupInstance"] = "InformationPopup",
		};

		/// <summary>Array and list fields made of what other fields hold: "Type.Field" → the "Type.Field"s, in order.</summary>
		public static readonly Dictionary<string, string[]> Refs = new Dictionary<string, string[]>
		{
			["TableController.PlayersList"] = new[] { "TeenPattiController.PlayerController0", "TeenPattiController.PlayerController1", "TeenPattiController.PlayerController2",
				"TeenPattiController.PlayerController3", "TeenPattiController.PlayerController4", "TeenPattiController.PlayerController5", "TeenPattiController.PlayerController6" },
		};

		/// <summary>GameObject (or component) fields that hold the scene's object carrying a script: "Type.Field" → that script.</summary>
		public static readonly Dictionary<string, Type> SceneObjects = new Dictionary<string, Type>
		{
			["GlobalTeenpattidemo.Login"] = typeof(LoginPopup),
			["GlobalTeenpattidemo.SignUp"] = typeof(SignupPopup),
			["ChoosePopScript.UpdatePopup"] = typeof(UpdatepopupScript),
			["ChoosePopScript.BlockUserPopup"] = typeof(BlockPopupScript),
			["ChoosePopScript.MessagePopupObject"] = typeof(MessagePopupScript),
			["ChooseGameSceneScript.hi_lowPopup"] = typeof(UiManagerHiLo),
			["ChooseGameSceneScript.scratchCardPopup"] = typeof(ScratchGameManager),
			["ChoosePopScript.PrivateTablePopup"] = typeof(PrivateTablePopupScript),
			["CreatePrivateTable.Slider"] = typeof(SliderHandler),
			["ChooseGameSceneScript.RenraDexTablePanel"] = typeof(RenraDexTableScript),
			["ChoosePopScript.BonusPoupPopup"] = typeof(BonusPopupScript),
			["ChoosePopScript.GiftPopup"] = typeof(GiftPopupScript),
			["ChoosePopScript.InvitePopups"] = typeof(InvitePopup),
			["ChoosePopScript.EnterCodePopup"] = typeof(EnterCodepopupScript),
			["ChoosePopScript.BuyPopup"] = typeof(BuyPopup),
			["ChoosePopScript.SpecialOffer"] = typeof(SpecialOfferScript),
			["ChoosePopScript.VipBankPopup"] = typeof(VipBuyScript),
			["ChoosePopScript.BankPopup"] = typeof(BankPopupScript),
			["ChooseGameSceneScript.SlotGamePopup"] = typeof(SlotController),
			["ChoosePopScript.AvtarPopup"] = typeof(AvtarPopupScript),
			["ChoosePopScript.InboxPopups"] = typeof(InboxPopup),
			["ChoosePopScript._LeaderboardPopup"] = typeof(LeaderboardPopup),
			["ChoosePopScript._LeaderboardPopup_Weekly"] = typeof(LeaderboardPopup),
			["PopupHandler.QuickChatPopup"] = typeof(QuichChat),
			["PlayerController.PlayerProfilePopup"] = typeof(PlayerProfileHandler),
			["PlayerProfileHandler.buddyChatPopup"] = typeof(BuddyChatHandler),
			["DealerListHandler.YesNoPopup"] = typeof(YesNolPopupHandler),
			["ChoosePopScript.SettingPopup"] = typeof(SettingsPopup),
			["ChoosePopScript.SupportPopup"] = typeof(SupportPopup),
			["ChoosePopScript.NotBotPopup"] = typeof(BotNotAvailablePopupScript),
			["ChoosePopScript.ComingSoonPopup"] = typeof(ComingSoonScript),
			["ComingSoonScriptGlobal.ComingsoonPopup"] = typeof(ComingSoonScript),
			["ComingSoonScriptGlobal.BGlayer"] = typeof(ChoosePopScript),
			["PopupHandler.SettingPopup"] = typeof(SettingsPopup),
			["PopupHandler.AboutPopup"] = typeof(AboutUsPopup),
			["PopupHandler.SupportPopup"] = typeof(SupportPopup),
			["PopupHandler.BuyPopup"] = typeof(BuyPopup),
			["PopupHandler._LeaderboardPopup"] = typeof(LeaderboardPopup),
			["PopupHandler.MessagePopupObject"] = typeof(MessagePopupScript),
			// The buddy popups that the buddy and Facebook friend tabs share (the chips form sits on the yes/no popup's object)
			["BuddyListHandler.RemoveCancelPopup"] = typeof(RemoveCancelPopupHandler),
			["BuddyListHandler.SendChipsPopup"] = typeof(ChipsSendPopupHandler),
			["BuddyListHandler.YesNoPopup"] = typeof(YesNolPopupHandler),
			["BuddyListHandler.BuddyChatPopup"] = typeof(BuddyChatHandler),
			["BuddyListHandler.JoinGame_Popup"] = typeof(JoinGameBuddyHandler),
			["FBFriendListHandler.SendChipPopup"] = typeof(ChipsSendPopupHandler),
			["FBFriendListHandler.YesNoPopup"] = typeof(YesNolPopupHandler),
			["FBFriendListHandler.BuddyChatPopup"] = typeof(BuddyChatHandler),
			["FBFriendListHandler.JoinGame_Popup"] = typeof(JoinGameBuddyHandler),
		};

		/// <summary>Fields whose object holds that many blank children, which a script reaches by index or in turn: "Type.Field" → n.</summary>
		public static readonly Dictionary<string, int> Children = new Dictionary<string, int>
		{
			["photoandcoins.BestHand"] = 3,
		};

		/// <summary>Fields whose object is a button wired in the scene to a public method: "Type.Field" → "Script.Method".</summary>
		public static readonly Dictionary<string, string> Clicks = new Dictionary<string, string>
		{
			["PlayerController.SitherePanel"] = "TeenPattiController.SendSitHereEvent",
		};

		/// <summary>
		/// Fields whose object sits under another field's object: "Type.Field" → "OtherField/child/..." ("/child": under the
		/// owner's own object), placed in this table's order.
		/// </summary>
		public static readonly Dictionary<string, string> Under = new Dictionary<string, string>
		{
			["TableController.ImageCheckChaal"] = "ChaalButton/Check",
			["TableController.ImageCheckPack"] = "PackButton/Check",
			["TableController.ImageCheckShow"] = "ShowButton/Check",
			// the lobby's Hi-Lo: the folded card first, the face-up card last (the one compared)
			["UiManagerHiLo.cardFold"] = "currentDeck",
			["UiManagerHiLo.cardCurrent"] = "currentDeck",
			["UiManagerHiLo.cardNext"] = "nextDeck",
			["PlayerProfileHandler.buddyDetailmsg"] = "/BuddyDetail",
			// ".." is the owner's parent: an empty seat hides itself and shows the invite panel beside it
			["PlayerController.Game_InvitePanel"] = "..",
		};

		/// <summary>Fields whose object the code finds by name (GameObject.Find): "Type.Field" → that name.</summary>
		public static readonly Dictionary<string, string> Names = new Dictionary<string, string>
		{
			["UiManagerHiLo.cardCurrent"] = "CurrentCard",
			["UiManagerHiLo.cardFold"] = "currentFold",
			["UiManagerHiLo.cardNext"] = "nextCard_fold",
		};

		/// <summary>Fields ("Type.Field", Type or a base of it) whose object (an array's: each element's) the scene holds inactive at its start.</summary>
		public static readonly Dictionary<string, bool> Inactive = new Dictionary<string, bool>
		{
			["PlayerController.WaveView"] = true,
			["UiManagerHiLo.onSubmitValidation"] = true,
			["UiManagerScratch.validationWindow"] = true,
			["UiManagerScratch.resultCards"] = true,
			["UiManagerScratch.coinsAnimate"] = true,
			["UiManagerScratch.doubleTapText"] = true,
			["PopupHandler.InformationPopup"] = true,
			["ChooseGameSceneScript.ForceExitPopup"] = true,
			["GlobalTeenpattidemo.buttonContaioner"] = true,
			["BuddyListPopupHandler.AddBuddyList"] = true,
			["BuddyListPopupHandler.FriendList"] = true,
			["BuddyListPopupHandler.BlockBuddyList"] = true,
			["PopupHandler._BuddyListPopupHandler"] = true,
			["PopupHandler._FriendListPopupHandler"] = true,
		};

		/// <summary>The animation clips' events: state → (seconds into the clip, method the clip calls on its object's scripts).</summary>
		public static readonly Dictionary<string, KeyValuePair<float, string>> AnimationEvents = new Dictionary<string, KeyValuePair<float, string>>
		{
			["See State"] = new KeyValuePair<float, string>(0.5f, "ShowCards"),
			["See State Joker"] = new KeyValuePair<float, string>(0.5f, "ShowCardsJoker"),
			["sparkle"] = new KeyValuePair<float, string>(1f, "AnimEnd"),
		};
	}
}
