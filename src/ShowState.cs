/*
 * Announces a show request: Enter looks up the player whose turn it is and shows their user name
 * asking to show. Exit hides the next-game message, and SetWaitMessage forwards waiting text to
 * the table.
 */
using UnityEngine;
using AssemblyCSharp;

public class ShowState : BaseGameState
{
    public ShowState()
    {
        
    }

    public override void Enter()
    {
        base.Enter();
        int PlayerPosition = Game.GetPlayerTurnPosition();
        PlayerController Player = PlayerContainer.Get(PlayerPosition);
        string msg = Player.PlayerData.UserName + " asked to show.";
        TableController.ShowGameMessage(msg);

    }

    public void SetWaitMessage(string message)
    {
        TableController.SetWaitMessage(message);
    }

    public override void Exit()
    {
        base.Exit();
        TableController.HideNextGameMessage();
    }

    
}
