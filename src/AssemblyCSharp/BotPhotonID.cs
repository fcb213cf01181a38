namespace AssemblyCSharp
{
	// The server's table seats its bots under actor numbers from 1000 up, which no Photon player holds.
	public static class BotPhotonID
	{
		const int FIRST_BOT_ID = 1000;

		public static bool IsBot(int PhotonID)
		{
			return PhotonID >= FIRST_BOT_ID;
		}
	}
}
