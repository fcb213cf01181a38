using System;

namespace Host
{
	/// <summary>The start: loads the first scene, then reads typed commands from standard input.</summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Game.Start();
			UnityEngine.EngineHost.RunSeconds(0.1f);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				if (!Game.Run(line)) break;
			}
			return 0;
		}
	}
}
