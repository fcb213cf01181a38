/*
 * On entry, starts a coroutine that applies a pack to the seat in Game.PackedPlayerPosition, where
 * -1 means no one packed. It announces the drop, marks the player as packed, clears their cards,
 * deactivates their state and removes them through the container. For the local player's own
 * controller it also hides the betting controls and shows the table limits. After one frame it
 * sends the pack-turn event when the container reports a valid user.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class PackState : BaseGameState
    {
        public PackState()
        {

        }

        public override void Enter()
        {
            base.Enter();
            StartCoroutine(PackPlayer());
        }

        public override void Exit()
        {
            base.Exit();
            this.TableController.HideNextGameMessage();
        }

        public IEnumerator PackPlayer()
        {

            int PackPlayerPosition = Game.PackedPlayerPosition;

            if (PackPlayerPosition != -1)
            {
                PlayerController Player = this.PlayerContainer.Get(PackPlayerPosition);
                string packedString = Player.Name + " just dropped the cards.";
                this.TableController.ShowGameMessage(packedString);


                // PlayerType takes the pack value of PlayerState, so the seat is marked as packed.
                Player.PlayerType = (int)PlayerState.pack;

                Player.ResetCardImages();
                Player.GetComponent<DisabledState>().DeActiveState();
                this.PlayerContainer.PackPlayer(PackPlayerPosition);

                if (Player != null)
                {
					// Only the local player's controller loses the see-cards button and the
					// table's pack, chaal-amount and chaal controls.
					if(Player is MyPlayerController)
					{
                        Player.HideSeeCardsButton();
                        Player.HideSeeCardsobject();
                        Player.ShowPackObject();
                        Player.StartPackCardAnimation();

                        this.TableController.HidePackButton();
						this.TableController.HideChaalAmountView();
						this.TableController.HideChaalButton();
                        this.TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
                    }
                    else
                    {
                        Player.HideSeeCardsobject();
                        Player.ShowPackObject();
                        Player.StartPackCardAnimation();
                    }
                }
            }
            yield return null;
            if(this.PlayerContainer.isValidUser())
            {
                Controller.SendPackTurnEvent();
            }
        }

    }
}
