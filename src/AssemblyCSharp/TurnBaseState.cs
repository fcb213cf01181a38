/*
 * Shows whose turn it is and plays each betting move. Enter reads the turn seat from Game, sets
 * the turn animation time and starts that seat's wave view. PlayChaal, PlayShow, PlaySideShow and
 * PlayHammer all begin with Stop, which ends the turn visuals and any running coroutines. They
 * then record the amount as Game's previous stack and type, deduct it from the turn player's score
 * and animate the chips before calling the optional callback. PlayerPosition ties these together,
 * so Enter must set it before any Play method runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class TurnBaseState : BaseGameState
    {
        /// <summary>
        /// Notification name that WaitForSomething posts ten seconds after it starts.
        /// </summary>
        public const string OTHER_TURN_TIME_COMPLETE = "OtherTurn.TimeComplete";

        private Coroutine WaveCoroutine;
        private Coroutine BotLogicCoroutine;
        private Coroutine NamePlateMoveCoroutine;
        private Coroutine RotateCoroutine;
        private decimal MaxChaal;
        private decimal MinChaal;
        private decimal CurrentChaal;
        private bool ForcedSideShow;
        /// <summary>
        /// A value of -1 means no player has the turn; Stop then skips the player visuals.
        /// </summary>
        public int PlayerPosition = -1;
        private int PreviousPlayerPosition = -1;

        public TurnBaseState()
        {

        }

        public override void Enter()
        {
            base.Enter();
            // Only the bot coroutine handle is cleared on entry; the other handles keep whatever
            // was stored earlier.
            BotLogicCoroutine = null;
            int PlayerPosition = Game.GetPlayerTurnPosition();
            this.PlayerPosition = PlayerPosition;
            if (PlayerPosition != -1)
            {
                PlayerController Player = PlayerContainer.Get(PlayerPosition);

                // The wave timer length comes from Game.PlayerTurnData and is set before the wave
                // view is shown.
                PlayerController.PlayerTurnAnimationTime = Game.PlayerTurnData.Time;
                Player.ShowWaveView();
            }
        }

        public override void Exit()
        {
            base.Exit();
            Stop();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.AddObserver(ChallLimtCross, "MyTurn.ChallLimitCross");
        }


        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.RemoveObserver(ChallLimtCross, "MyTurn.ChallLimitCross");
        }

        public void ChallLimtCross(object sender, object args)
        {
       
        }


        public override void PlayerLeft(int GlobalPosition)
        {
            base.PlayerLeft(GlobalPosition);
        }

        IEnumerator WaitForSomething()
        {
            yield return new WaitForSeconds(10);
            NotificationExtensions.PostNotification(this, OTHER_TURN_TIME_COMPLETE);
        }

        private void Stop()
        {
            PlayerController P = null;
            if (PlayerPosition != -1)
            {
                P = PlayerContainer.Get(PlayerPosition);
                // The current player's animation and wave stop first, and the background image is
                // reset only after every coroutine has been stopped.
                P.StopAnimation();
                P.HideWaveView();
            }

            if (BotLogicCoroutine != null)
            {
                StopCoroutine(BotLogicCoroutine);
            }

            if (WaveCoroutine != null)
            {
                StopCoroutine(WaveCoroutine);
            }

            if (NamePlateMoveCoroutine != null)
            {
                StopCoroutine(NamePlateMoveCoroutine);
            }

            if (RotateCoroutine != null)
            {
                StopCoroutine(RotateCoroutine);
            }

            if (P != null)
            {
                P.ResetBackgroundImage();
            }
        }

        public IEnumerator PlayChaal(decimal ChaalValue, int ChaalType, Delegates.ActionFinish ActionFinish = null)
        {
            
            Stop();
            // Previous stack and type are recorded before any animation, so they are already set
            // even if the coroutine is stopped midway.
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            PlayerController Player = PlayerContainer.Get(PlayerPosition);
            Player.ShowChaalAmountView(ChaalValue, ChaalType);

            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                // The score is deducted before the chips move; for example, a score of 500 and a
                // chaal of 20 shows 480 while the chips fly to the pot.
                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue, this.TableController));
                // The pot text is animated by the chaal value, but this method does not change
                // Game's chips-on-table total.
                yield return StartCoroutine(TableController.AnimateTextSet(ChaalValue, false));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }

            // The two-second wait comes after the callback, so a caller yielding on this coroutine
            // resumes two seconds after the callback runs.
            yield return new WaitForSeconds(2f);
        }

        public IEnumerator PlayShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            
            Stop();
            // The amount is added to Game's chips on table first; for example, 60 on the table
            // plus a show of 20 gives 80.
            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;

            PlayerController FromPlayer = PlayerContainer.Get(From);
            PlayerController ToPlayer = PlayerContainer.Get(To);

            // The amount view is shown on the From seat, while the score is taken from the player
            // whose turn it is.
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = PlayerContainer.Get(PlayerPosition);

            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                Player.SetScore(PlayerScore - ChaalValue);

                yield return StartCoroutine(Player.MoveChaalView(ChaalValue, this.TableController));
                // The To player's ShowView is passed as a delegate into the From player's
                // ShowViewAnim.
                yield return StartCoroutine(FromPlayer.ShowViewAnim(ToPlayer.ShowView));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }


        /// <summary>
        /// Same steps as PlayShow but without the show animation: the pot total grows, the turn
        /// player's score drops and the chips move before the callback.
        /// </summary>
        public IEnumerator PlaySideShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            
            Stop();
            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;

            PlayerController FromPlayer = PlayerContainer.Get(From);
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = PlayerContainer.Get(PlayerPosition);

            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                Player.SetScore(PlayerScore - ChaalValue);

                yield return StartCoroutine(Player.MoveChaalView(ChaalValue, this.TableController));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        /// <summary>
        /// Same flow as PlaySideShow; only the chaal type passed in marks a hammer move in Game's
        /// previous chaal type.
        /// </summary>
        public IEnumerator PlayHammer(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            
            Stop();
            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;

            PlayerController FromPlayer = PlayerContainer.Get(From);
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = PlayerContainer.Get(PlayerPosition);

            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                Player.SetScore(PlayerScore - ChaalValue);

                yield return StartCoroutine(Player.MoveChaalView(ChaalValue, this.TableController));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        /// <summary>
        /// See Cards
        /// </summary>
        /// <param name="Player"></param>
        public void SeeCard(PlayerController Player)
        {

        }

    }
}
