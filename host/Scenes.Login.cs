using System;
using AssemblyCSharp;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>login_scene: the scripts on its root objects.</summary>
		static SceneObject[] Login => new SceneObject[]
		{
			new SceneObject("LoginScene", true, typeof(LoginSceneScript)),
			new SceneObject("LanguageAndButtons", true, typeof(GlobalTeenpattidemo)),
			new SceneObject("LoginPopup", false, typeof(LoginPopup)),
			new SceneObject("SignupPopup", false, typeof(SignupPopup)),
			new SceneObject("LoginOverlay", false, typeof(LoginOverlay)),
			new SceneObject("ProgressLoader", false, typeof(ProgressLoader)),
			Sounds,
		};
	}
}
