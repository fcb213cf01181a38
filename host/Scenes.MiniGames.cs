using System;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>hilow_scene (build index 1, SceneManagers.openHilow): the Hi-Lo game on its own.</summary>
		static SceneObject[] HiLow => new SceneObject[]
		{
			new SceneObject("HiLowManager", true, typeof(HiLowManager)) { Values = { ["totalTurns"] = 7, ["totalCoins"] = "50000" } },
		};

		/// <summary>tapcard_scene (build index 2, SceneManagers.tapCard): five cards, one opened by a double tap.</summary>
		static SceneObject[] TapCard => new SceneObject[]
		{
			new SceneObject("ScratchGame", true, typeof(UiManagerScratch), typeof(ControllerScratch), typeof(TouchManager))
				{ Values = { ["coins"] = "50000", ["diamonds"] = "10", ["lap_time"] = 0.5f } },
			new SceneObject("ScratchSurface", true, typeof(Scratch)) { Values = { ["scratchImage"] = "scratch" } },
		};
	}
}
