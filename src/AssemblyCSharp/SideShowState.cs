/*
 * Runs a side show, where one player asks another to compare cards. Enter reads both seat
 * positions from Game and shows a countdown panel to the requester, or an accept/reject panel to
 * the target while hiding the target's betting controls. Table events for accept, reject and
 * time-up are passed on to Controller, and results arrive through SideShowAccepted or
 * SideShowRejected. Both of those first call Stop, which ends the countdown and restores the
 * target's controls. On acceptance, CompareCards plays the card reveal and a valid user sends the
 * accept event with both positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class SideShowState : BaseGameState
    {
        /// <summary>
        /// Both positions stay -1 until Enter copies them from Game; Stop and PlayerLeft compare
        /// against them.
        /// </summary>
        public int FromPlayerPos = -1;
        public int ToPlayerPos = -1;
        private string SIDESHOW_ACCEPT_MSG = "accept the side show.";
        private string SIDESHOW_REJECT_MSG = "reject the side show.";
        public int MyPos = -1;
        public delegate void AnimFinishDelegate();

        private Coroutine ProgressCoroutine;
        private Coroutine RingsCoroutine;
        private string FromPlayerName = string.Empty;
        private string ToPlayerName = string.Empty;


        public SideShowState()
        {
            
        }
        public override void Enter()
        {
            base.Enter();
            FromPlayerPos = Game.SideShowFrom;
 
            ToPlayerPos = Game.SideShowTo;
            MyPos = PlayerContainer.GetMyPosition();
            // The seat positions serve as indexes into the available-players list to fetch both
            // names.
            FromPlayerName = PlayerContainer.GetAllAvailablePlayers()[FromPlayerPos].Name;
            ToPlayerName = PlayerContainer.GetAllAvailablePlayers()[ToPlayerPos].Name;
            string msg = FromPlayerName + " has sent side show to " + ToPlayerName;            
            TableController.SetWaitMessage(msg);

            TableController.ShowNextGameMessage();

            PlayerController FromPlayer = PlayerContainer.Get(FromPlayerPos);
            PlayerController ToPlayer = PlayerContainer.Get(ToPlayerPos);

            // Seats other than the two involved only see the wait message.
            if (MyPos == FromPlayerPos)
            {
                TableController.ShowSideshowFrom();
                ProgressCoroutine = StartCoroutine(TableController.SideShowProgressFrom());
            }
            else if (MyPos == ToPlayerPos)
            {
                TableController.HideChaalAmountView();
                TableController.HidePackButton();
                TableController.HideChaalButton();
                TableController.HideChatButton();
                TableController.ShowSideShowTo();
                ProgressCoroutine = StartCoroutine(TableController.SideShowProgressTo());
            }
            else
            {
            }


            if (FromPlayer != null && ToPlayer != null)
            {
            }
        }

        public override void Exit()
        {
            base.Exit();
            Stop();
            TableController.HideNextGameMessage();
        }

        /// <summary>
        /// After a 3-second pause this takes the same path as a rejection tapped on the table, with
        /// no sender or arguments.
        /// </summary>
        IEnumerator RejectSideShowByBot()
        {
            yield return new WaitForSeconds(3f);
            RejectSideShowEvent(null, null);
        }

        public override void PlayerLeft(int GlobalPosition)
        {
            // If either side of the side show leaves, the countdown and panels are torn down
            // before the base class handles the departure.
            if(GlobalPosition == FromPlayerPos || GlobalPosition == ToPlayerPos)
            {
                Stop();
            }

            base.PlayerLeft(GlobalPosition);
        }


        private void Stop()
        {
            // Stop runs from Exit, PlayerLeft and both result handlers, so it can be reached again
            // after the coroutines have ended; the null checks skip handles that were never
            // started.
            if (ProgressCoroutine != null)
            {
                StopCoroutine(ProgressCoroutine);
            }

            if (RingsCoroutine != null)
            {
                TableController.HideRings();
                StopCoroutine(RingsCoroutine);
            }

            if (MyPos == FromPlayerPos)
            {
                TableController.HideSideShowFrom();
            }
            else if (MyPos == ToPlayerPos)
            {
                // The target's chaal amount view, chaal button and pack button come back here
                // after being hidden in Enter.
                TableController.HideSideShowTo();
                TableController.ShowChaalAmountView();
                TableController.ShowChaalButton();
                TableController.ShowPackButton();
            }
            else
            {          
            }
        }

        #region HANDLE_OBSERVER
        protected override void AddListeners()
        {
           base.AddListeners();
			// Each event name is paired with a matching removal in RemoveListeners.
			this.AddObserver(AcceptSideShowEvent, "TableController.SideShowAccept");
			this.AddObserver(RejectSideShowEvent, "TableController.SideshowReject");
            this.AddObserver(SideShowTimesUpEvent, "TableController.SideShowTimeUp");
        }

		protected override void RemoveListeners()
        {
			base.RemoveListeners();
			this.RemoveObserver(AcceptSideShowEvent, "TableController.SideShowAccept");
			this.RemoveObserver(RejectSideShowEvent, "TableController.SideshowReject");
            this.RemoveObserver(SideShowTimesUpEvent, "TableController.SideShowTimeUp");
        }

        private void AcceptSideShowEvent(object sender, object args)
        {
            string msg = ToPlayerName + " " + SIDESHOW_ACCEPT_MSG;
            TableController.SetWaitMessage(msg);
            TableController.ShowNextGameMessage();
            Controller.AcceptSideShow();
        }

		private void RejectSideShowEvent(object sender, object args)
        {
            string msg = ToPlayerName + " " + SIDESHOW_REJECT_MSG;
            TableController.SetWaitMessage(msg);
            TableController.ShowNextGameMessage();
            // The argument true marks a rejection made by the user; a timeout passes false
            // instead.
            Controller.RejectSideShow(true);
        }

        private void SideShowTimesUpEvent(object sender, object args)
        {
            Controller.RejectSideShow(false);            
        }
        
        /// <summary>
        /// IsDeclineByUser is forwarded unchanged to the cancel event sent by SideShowRejected_01.
        /// </summary>
        public void SideShowRejected(bool IsDeclineByUser = false)
        {
            Stop();
			string msg = ToPlayerName + " " + SIDESHOW_REJECT_MSG;
            TableController.SetWaitMessage(msg);
            TableController.ShowNextGameMessage();
			StartCoroutine(SideShowRejected_01(IsDeclineByUser));
        }

        public IEnumerator SideShowRejected_01(bool IsDeclineByUser = false)
        {
            // Waits one frame, then only a valid user sends the cancel event with the decline
            // flag.
            yield return null;            
            if (PlayerContainer.isValidUser())
            {
				Controller.SendSideShowCancelEvent(IsDeclineByUser);
            }
        }

        public void SideShowAccepted()
        {
            Stop();
            string msg = ToPlayerName + " " + SIDESHOW_ACCEPT_MSG;
            TableController.SetWaitMessage(msg);
            TableController.ShowNextGameMessage();
            StartCoroutine(CompareCards());
        }
        #endregion
        /// <summary>
        /// Marks the seat as packed in the container, switches off its DisabledState component and
        /// sets the pack type before the visuals change. The local player also loses the pack,
        /// chaal and amount controls and is shown the game limits.
        /// </summary>
        private void PackPlayer(int PlayerPosition)
        {            
            PlayerContainer.PackPlayer(PlayerPosition);
            PlayerController Player = PlayerContainer.Get(PlayerPosition);
			Player.GetComponent<DisabledState>().DeActiveState();
                     
			Player.PlayerType = (int)PlayerState.pack;
            Player.ResetCardImages();


            if (Player != null)
            {
                if (PlayerPosition == MyPos)
                {
                    Player.HideSeeCardsButton();
                    Player.HideSeeCardsobject();
                    Player.ShowPackObject();
                    Player.StartPackCardAnimation();
                    TableController.HidePackButton();
                    TableController.HideChaalAmountView();
                    TableController.HideChaalButton();
                    TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
                }
                else
                {
                    Player.HideSeeCardsobject();
                    Player.ShowPackObject();
                    Player.StartPackCardAnimation();
                }
            }
        }


        /// <summary>
        /// Only the master client decides the winner: it wraps both players' cards with their
        /// positions, asks CardGenerator for the final winner and, one frame later, passes
        /// Winner.Position to the callback. Other clients play the reveal but never invoke the
        /// callback.
        /// </summary>
        public IEnumerator CompareCards(ActionFinish ActionFinishInstance)
        {
            yield return null;
            PlayerController FromPlayer = PlayerContainer.Get(FromPlayerPos);
            PlayerController ToPlayer = PlayerContainer.Get(ToPlayerPos);

            if (FromPlayerPos == MyPos || MyPos == ToPlayerPos)
            {
                FromPlayer.StartSeeCardAnimation();
                ToPlayer.StartSeeCardAnimation();
            }

            if (PhotonNetwork.isMasterClient)
            {
                CardContainer[] PlayerCards = new CardContainer[2];
                PlayerCards[0] = new CardContainer();
                PlayerCards[1] = new CardContainer();
                PlayerCards[0].Cards = FromPlayer.Cards;
                PlayerCards[0].Position = PlayerContainer.GetPosUsingPlayer(FromPlayer);
                PlayerCards[1].Cards = ToPlayer.Cards;
                PlayerCards[1].Position = PlayerContainer.GetPosUsingPlayer(ToPlayer);


                CardWinner Winner = CardGenerator.GetWinnerFinal(PlayerCards);
                yield return null;
                ActionFinishInstance(Winner.Position);
            }
        }


        /// <summary>
        /// Two-second pauses come before and after the reveal, and the reveal animation plays only
        /// on the requester's and the target's devices.
        /// </summary>
        public IEnumerator CompareCards()
        {
            yield return new WaitForSeconds(2f);

            PlayerController FromPlayer = PlayerContainer.Get(FromPlayerPos);
            PlayerController ToPlayer = PlayerContainer.Get(ToPlayerPos);

            if (FromPlayerPos == MyPos || MyPos == ToPlayerPos)
            {
                FromPlayer.StartSeeCardAnimation();
                ToPlayer.StartSeeCardAnimation();
            }

            yield return new WaitForSeconds(2f);
            if (PlayerContainer.isValidUser())
            {
                Controller.SendSideShowAcceptEvent(FromPlayerPos, ToPlayerPos);
            }
        }

        public delegate void ActionFinish(int WinnerPosition);
    }
}
