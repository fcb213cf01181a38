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
			new SceneObject("RemoveCancelPopup", false, typeof(RemoveCancelPopupHandler)),
			new SceneObject("SendChipsPopup", false, typeof(YesNolPopupHandler), typeof(ChipsSendPopupHandler)),
			new SceneObject("BuddyChatPopup", false, typeof(BuddyChatHandler)),
			new SceneObject("JoinGamePopup", false, typeof(JoinGameBuddyHandler)),
			new SceneObject("SoundManager", true, typeof(SoundManager)),
			new SceneObject("DownLoadImg", true, typeof(DownLoadImg)),
		};
	}
}
