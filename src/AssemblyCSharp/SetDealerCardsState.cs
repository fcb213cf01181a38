/*
 * Starts a new hand. On entry the pot and the table are reset. Set then gives each seat its dealt
 * cards, marks the dealer and, in HUKUM games, the trump card, and launches the deal animation.
 * The coroutine takes the boot from every active player, moves those chips to the pot, and deals
 * three cards one at a time around the table. It then records the collected boot as the chips on
 * the table and reveals the betting controls, and at the end a valid user sends the start-game
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
    public class SetDealerCardsState : BaseGameState
    {
        public const string INITIAL_AMOUNT = "SetDealerCardsState.InitialAmount";

        public SetDealerCardsState()
        {

        }

        public override void Enter()
        {
            base.Enter();
            TableController.PotPanel.Reset();
            TableController.PotPanel.ShowPot();
            TableController.PotPanel.startShowPotAnimation();
            TableController.ShowFooterview();
            TableController.ShowChatButton();
            TableController.Reset();
            Game.Reset();
        }

        public override void Exit()
        {
            base.Exit();
            TableController.HideGameLimitView();
            TableController.HideNextGameMessage();
        }


        public void Set(List<GameCards> gameCards)
        {
            // The dealer label is optional: if no controller sits at Game.DealerPos, the message
            // and dealer marker are skipped, but the cards are still assigned below.
            PlayerController Player = PlayerContainer.Get(Game.DealerPos);
            if (Player != null)
            {
                string msg = Player.Name + " is dealer";
                TableController.ShowGameMessage(msg);
                Player.SetDealer(true);
            }


            foreach (GameCards gameCard in gameCards)
            {
                PlayerContainer.Get(gameCard.Possition).SetCards(gameCard.Cards);
                PlayerContainer.Get(gameCard.Possition).SetFinalCards(gameCard.FinalCards);
            }

            // In HUKUM games the trump card is read from the first entry only, so the list must
            // hold at least one entry. The card is shown on the table and also kept in
            // Game.hukumCard for the winner's trump animation.
            if (GameType == GameType.HUKUM)
            {
                TableController.ShowHukumCard();
                TableController.SetHukumCardImage(gameCards[0].HukumCard);
                Game.hukumCard = gameCards[0].HukumCard;
            }
            StartCoroutine(PlayDistributeCardAnimation());
        }

        
        IEnumerator PlayDistributeCardAnimation()
        {
            yield return new WaitForSeconds (1f);
            TableController.HideNextGameMessage();
            string message = "Collecting initial boot values.";
            TableController.ShowGameMessage(message);
            List<PlayerController> Players = PlayerContainer.GetActivePlayers();

            // Only the last player's chip move is awaited and the others run alongside it, so all
            // boot chips fly together and the loop ends when the final one lands.
            for (int i = 0; i < Players.Count; i++) 
            {
                decimal Score = Players[i].GetScore();
                decimal ModifiedScore = Score - Game.BootAmount;
                Players[i].SetScore(ModifiedScore);
                if (i == (Players.Count - 1))
                {
                    yield return StartCoroutine(Players[i].MoveChaalView(Game.BootAmount, null));
                }
                else
                {
                    StartCoroutine(Players[i].MoveChaalView(Game.BootAmount, null));
                }

            }

            // The pot text grows by the total boot; for example, a boot of 10 with 4 active
            // players animates 40.
            yield return StartCoroutine(TableController.AnimateTextSet(Game.BootAmount * Players.Count, false));

            yield return new WaitForSeconds(1f);

            TableController.HideNextGameMessage();

            foreach (var Player in Players) {
                Player.ShowCardsPanel();
                Player.HideCards();
            }

            PlayerController myPlayer = PlayerContainer.GetMePlayer();
            // Tilts the local player's first and third cards by plus and minus 10 degrees so the
            // three cards fan out.
            myPlayer.Card1.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 10.0f);
            myPlayer.Card3.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -10.0f);

            // Deals round by round: card 0 goes to every player in turn, then card 1, then card 2,
            // and each move is awaited so cards land one after another.
            for (int CardNumber = 0; CardNumber <= 2; CardNumber++) {


                for (int i = 0; i < Players.Count; i++) {
                    PlayerController Player = Players [i];
                    yield return StartCoroutine (Players [i].MoveCard (CardNumber));
                }

            }

            Game.SetChipsOnTable(Game.BootAmount * Players.Count);

            foreach (var Player in Players) {
                if (Player is MyPlayerController) {
                    // The see-cards button appears only on the local player's own controller, and
                    // not when the chaal type is blind chaal.
                    if(GameController.Instance.TypeOfChaal != RENRADEXChaalType.BLIND_CHAAL && Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
                    {
                        Player.ShowSeeCardsButton();
                    }
                }
                Player.ShowState();
                // The footer, chat, pack, chaal and amount controls are shown only when the local
                // user's ID is among the active players.
                foreach (PlayerController playerController in PlayerContainer.GetActivePlayers())
                {
                    if(playerController.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
                    {
                        TableController.ShowFooterview();
                        TableController.ShowChatButton();
                        TableController.ShowPackButton();
                        TableController.ShowChaalButton();
                        TableController.ShowChaalAmountView();
                    }
                }
            }

            if (PlayerContainer.isValidUser()) 
            {
                Controller.SendStartGameEvent();
            }
        }
    }
}
