namespace AssemblyCSharp
{
	/// <summary>
	/// Enums and constants of the table seats. PlayerController.ChaalType is 0 blind, 1 seen;
	/// PlayerType is -1 none, 0 playing, 1 packed, 2 waiting for the next game.
	/// </summary>
	public enum PlayerChaalType
	{
		none = -1,
		blind = 0,
		seen = 1
	}

	public enum PlayerState
	{
		pack = 1
	}

	public static class PlayerType
	{
		public const int NONE = -1;
	}

	public class Enumeration
	{
		public enum PlayerType
		{
			PLAYER = 0,
			PACK = 1,
			WAITING_FOR_CHAAL = 2
		}

		public static class ChaalType
		{
			public const int CHAAL = 0;
		}
	}

	public static class LocalPosition
	{
		public const int MAIN_PLAYER = 0;
	}

	public static class PlayerConstants
	{
		public static int HUKUM_CARD_NO;
	}
}
