/*
 * When the state is entered, it starts a coroutine that waits one frame and then goes through each
 * active player. For each one it hides their state and starts their see-card animation. It then
 * waits two seconds and switches the controller to WinnerState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class CardCompareState : BaseGameState
	{
		public const string WINNER_DECLATED_EVENT = "CardCompareState:WinnerDeclatedEvent";

		public override void Enter()
		{
			base.Enter();
            StartCoroutine(CompareCards());
		}

		public override void Exit()
		{
			base.Exit();
		}


		private IEnumerator CompareCards()
		{
            yield return null;
            List<PlayerController> ActivePlayers = this.PlayerContainer.GetActivePlayers();
            foreach (PlayerController Player in ActivePlayers)
            {
                Player.HideState();
                Player.StartSeeCardAnimation();
            }
            // This two-second pause is all the time the animations get before WinnerState takes
            // over.
            yield return new WaitForSeconds(2f);
            Controller.ChangeState<WinnerState>();
        }
    }
}
