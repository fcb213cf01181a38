namespace AssemblyCSharp
{
	/// <summary>
	/// Table kinds. JsonUtility keeps this as its number (SwitchTableGameInfo), so the order stays.
	/// </summary>
	public enum GameType
	{
		NONE,
		QuickPlay_TABLE,
		RENRADEX_TABLE_NORMAL,
		PRIVATE_TABLE,
		NOLIMIT5000,
		NOLIMIT50000,
		NOLIMIT500000,
		JOKER_TABLE,
		MUFLIS_TABLE,
		AK47_TABLE,
		HUKUM
	}

	public enum PrivateGameMode
	{
		NONE,
		NORMAL,
		HUKUM
	}

	public enum GameSpeedMode
	{
		NONE,
		FAST,
		SLOW
	}

	public enum UserType
	{
		JUNIOR_USER,
		SENIOR_USER,
		AMAETURE_USER
	}

	public enum RENRADEXChaalType
	{
		NORMAL_CHAAL,
		BLIND_CHAAL
	}

	public enum LeaderBoardSet
	{
		GLOBAL,
		WEEKLY
	}
}
