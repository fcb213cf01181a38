using System;
using System.Collections.Generic;
using AssemblyCSharp;

namespace Host
{
	/// <summary>One root object of a scene: its name, the scripts it carries, and whether it starts active.</summary>
	public class SceneObject
	{
		public string Name;
		public Type[] Scripts;
		public bool Active = true;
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
		public static readonly string[] BuildOrder = { "splash_scene", "login_scene", "choose_scene", "TeenPattiGamePlay" };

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
		};

		/// <summary>Prefab fields ("Type.Field", Type or a base of it): the scripts the prefab carries. Instantiate makes live copies.</summary>
		public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
		{
		};

		/// <summary>Array and list fields ("Type.Field") with their length: each element a blank placeholder (a script on its own object).</summary>
		public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
		{
		};

		/// <summary>Fields that hold a component of the object another field of the same script holds: "Type.Field" → "OtherField".</summary>
		public static readonly Dictionary<string, string> SameObject = new Dictionary<string, string>
		{
			["PlayerController.ShowAnimation"] = "CardAnimator",
			["PopupHandler.MenuPopupInstance"] = "MenuPopup",
		};

		/// <summary>Array and list fields made of what other fields hold: "Type.Field" → the "Type.Field"s, in order.</summary>
		public static readonly Dictionary<string, string[]> Refs = new Dictionary<string, string[]>
		{
			["TableController.PlayersList"] = new[] { "TeenPattiController.PlayerController0", "TeenPattiController.PlayerController1", "TeenPattiController.PlayerController2",
				"TeenPattiController.PlayerController3", "TeenPattiController.PlayerController4", "TeenPattiController.PlayerController5", "TeenPattiController.PlayerController6" },
		};

		/// <summary>GameObject fields that hold the scene's object carrying a script: "Type.Field" → that script.</summary>
		public static readonly Dictionary<string, Type> SceneObjects = new Dictionary<string, Type>
		{
			["GlobalTeenpattidemo.Login"] = typeof(LoginPopup),
			["GlobalTeenpattidemo.SignUp"] = typeof(SignupPopup),
			["ChoosePopScript.UpdatePopup"] = typeof(UpdatepopupScript),
			["ChoosePopScript.BlockUserPopup"] = typeof(BlockPopupScript),
			["ChoosePopScript.MessagePopupObject"] = typeof(MessagePopupScript),
		};

		/// <summary>Fields whose object is a button wired in the scene to a public method: "Type.Field" → "Script.Method".</summary>
		public static readonly Dictionary<string, string> Clicks = new Dictionary<string, string>
		{
			["PlayerController.SitherePanel"] = "TeenPattiController.SendSitHereEvent",
		};

		/// <summary>Fields whose object sits under another field's object: "Type.Field" → "OtherField/child/...".</summary>
		public static readonly Dictionary<string, string> Under = new Dictionary<string, string>
		{
			["TableController.ImageCheckChaal"] = "ChaalButton/Check",
			["TableController.ImageCheckPack"] = "PackButton/Check",
			["TableController.ImageCheckShow"] = "ShowButton/Check",
		};

		/// <summary>Fields ("Type.Field", Type or a base of it) whose object the scene holds inactive at its start.</summary>
		public static readonly Dictionary<string, bool> Inactive = new Dictionary<string, bool>
		{
			["PlayerController.WaveView"] = true,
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
