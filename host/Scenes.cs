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
	/// where a job needs them, the length of an array field ("Type.Field") and the script a prefab field carries.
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

		/// <summary>Array and list fields a job needs filled, by "Type.Field", with their length.</summary>
		public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
		{
		};

		/// <summary>The script each prefab field carries, by "Type.Field".</summary>
		public static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type>
		{
		};
	}
}
