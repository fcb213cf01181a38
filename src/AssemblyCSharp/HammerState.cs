namespace AssemblyCSharp
{
	/// <summary>
	/// State after a hammer chaal from Game.SideShowFrom on Game.SideShowTo, until the winner is
	/// known.
	/// </summary>
	public class HammerState : BaseGameState
	{
		public HammerState()
		{
		}

		public override void Enter()
		{
			base.Enter();
			PlayerController FromPlayer = PlayerContainer.Get(Game.SideShowFrom);
			PlayerController ToPlayer = PlayerContainer.Get(Game.SideShowTo);
			string msg = FromPlayer.PlayerData.UserName + " used hammer on " + ToPlayer.PlayerData.UserName + ".";
			TableController.ShowGameMessage(msg);
		}

		/// <summary>
		/// Announces the winner; a valid user reports the result to the server.
		/// </summary>
		public void ShowWinner(int winnerPos)
		{
			PlayerController Winner = PlayerContainer.Get(winnerPos);
			string msg = Winner.PlayerData.UserName + " won the hammer.";
			TableController.ShowGameMessage(msg);
			if (PlayerContainer.isValidUser())
			{
				Controller.SendHammerEndEvent(Game.SideShowFrom, Game.SideShowTo);
			}
		}

		public override void Exit()
		{
			base.Exit();
			TableController.HideNextGameMessage();
		}
	}
}
