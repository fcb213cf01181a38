using System;
using AssemblyCSharp;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>TeenPattiGamePlay: the scripts on its root objects.</summary>
		static SceneObject[] GamePlay => new SceneObject[]
		{
		};
	}
}
