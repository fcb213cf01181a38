/*
 * Announces the winner of a hand. Enter shows the winner's name with Game.WinResion and plays the
 * winning sound. For the local winner of a HUKUM game it also plays the trump card animation, then
 * starts ShowAnim. ShowAnim moves the pot to the winner, adds the chips on the table to their
 * score and switches to NextGameWaitState after two seconds. Exit stops that coroutine and hides
 * the winner wheel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class WinnerState : BaseGameState
    {
        private Coroutine ShowAnimCoroutine;

        public WinnerState()
        {
        }

        public override void Enter()
        {
            base.Enter();
            int WinnerPosition = Game.WinnerPosition;
            string Name = string.Empty;

            // A winner position of -1 skips the announcement and never starts ShowAnim, so this
            // state makes no move to the next-game state by itself.
            if (WinnerPosition != -1)
            {
                PlayerController Player = PlayerContainer.Get(WinnerPosition);
                Name = Player.Name;
                if(GameType == GameType.HUKUM)
                {
                    // Only when the winner is the local Photon player is the controller cast to
                    // MyPlayerController for the trump animation.
                    if (PhotonNetwork.player.ID == Player.PhotonID)
                    {
                        MyPlayerController myController = (MyPlayerController)Player;
                        myController.HukumcardWinningAnim(Game.hukumCard);
                    }
                }
                string msg = Name + " has Won! [" + Game.WinResion + "]";
                TableController.ShowGameMessage(msg);

                SoundManager.instance.StartAudioOtherWinnerSound();

                ShowAnimCoroutine = StartCoroutine(ShowAnim());
            }
        }

        public override void Exit()
        {
            base.Exit();
            TableController.HideNextGameMessage();
            if (ShowAnimCoroutine != null)
            {
                StopCoroutine(ShowAnimCoroutine);
            }

            int WinnerPosition = Game.WinnerPosition;

            if (WinnerPosition != -1)
            {
                PlayerController Player = PlayerContainer.Get(WinnerPosition);
                Player.HideWinnerWheal();
            }


        }

        public override void PlayerJoin(int PlayerPos, int PhotonID)
        {
            base.PlayerJoin(PlayerPos, PhotonID);
        }

        IEnumerator ShowAnim()
        {
            int WinnerPosition = Game.WinnerPosition;
            if (WinnerPosition != -1)
            {
                PlayerController Player = PlayerContainer.Get(WinnerPosition);
                Player.PlayStarAnim();
                Player.ShowWinnerWheal();
                Player.PlayWinnerTextAnim();
                StartCoroutine(Player.PlayWhiteWinnerAnim());
                yield return StartCoroutine(TableController.AnimatePot(Player.AnimPotDest.transform.position));

                yield return StartCoroutine(Player.PlayDropChips());

                decimal PlayerScore = Player.GetScore();

                decimal GameScore = Game.GetChipsOnTable();
                // A negative table total adds nothing: a score of 300 with 90 on the table becomes
                // 390, while a table total of -5 leaves it at 300.
                if (GameScore < 0)
                {
                    Player.SetScore(0 + PlayerScore);
                }
                else
                {
                    Player.SetScore(GameScore + PlayerScore);
                }
            }

            yield return new WaitForSeconds(2);


            // The state change happens inside the coroutine, so stopping the coroutine in Exit
            // before it finishes also prevents this switch.
            Controller.ChangeState<NextGameWaitState>();
        }

        public void StartNextGame()
        {
            if (PlayerContainer.isValidUser())
            {
            }
        }

        
    }
}
