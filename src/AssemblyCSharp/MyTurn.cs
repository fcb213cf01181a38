/*
 * Runs one player's betting turn. Enter does its main work only when the turn belongs to the user
 * from PlayerConfig. There it works out whether a side show or a plain show is offered and sets
 * the chaal button label. It computes the allowed chaal range with SetChaalAmount and may start
 * the auto chaal, pack or show coroutines. The button handlers share the AllowButtonClick gate, so
 * only one action is sent to Controller per turn. The PlayChaal, PlayShow, PlaySideShow and
 * PlayHammer coroutines apply the result: they deduct the score, run the animations and store the
 * amount and chaal type in Game. The next turn's SetChaalAmount reads those values, so they link
 * one turn to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Security.Cryptography;
using System;

namespace AssemblyCSharp
{
    public class MyTurn : BaseGameState
    {
        /// <summary>
        /// Posted with a short text, "Packed" or "Time Out", after this client packs or its turn
        /// runs out.
        /// </summary>
        public static readonly string SEND_ACTION_MESSAGE = "MyTurn.action_message";
		/// <summary>
		/// Posted by WaitForSomething 10 seconds after that coroutine starts.
		/// </summary>
		public const string MY_TURN_TIME_COMPLETE = "MyTurn.TimeComplete";
        /// <summary>
        /// Notification handled by ChallLimtCross; posting it greys out the chaal, hammer and show
        /// controls.
        /// </summary>
        public const string MY_TURN_CHALL_LIMIT_CROSS = "MyTurn.ChallLimitCross";

        /// <summary>
        /// Stop halts each of these three coroutines whenever its handle is non-null.
        /// </summary>
        Coroutine WaveCoroutine;
        Coroutine NamePlateMoveCoroutine;
        Coroutine RotateCoroutine;

        /// <summary>
        /// Global seat of the player whose turn this is, copied in Enter; stays -1 until then, and
        /// Stop skips the player lookup while it is -1.
        /// </summary>
        int PlayerPosition = -1;
        /// <summary>
        /// Seat just before the turn holder; it is the target of show, side show and hammer, and
        /// Enter, SeeCard and PlayerLeft refresh it.
        /// </summary>
        int PreviousPlayerPosition = -1;
        /// <summary>
        /// One-action-per-turn gate: Enter sets it true, and the first accepted chaal, pack, show
        /// or hammer (or a timeout) clears it, so repeated clicks are ignored.
        /// </summary>
        private bool AllowButtonClick;
        /// <summary>
        /// True when at least three players are active and both the turn holder and the previous
        /// player are seen; ShowEvent then sends a side show instead of a show.
        /// </summary>
        private bool ForcedSideShow;

        public MyTurn()
        {

        }

        /// <summary>
        /// Same lock-out that Enter applies when the score is below the minimum chaal, triggered
        /// here from outside by notification.
        /// </summary>
        public void ChallLimtCross(object sender, object args)
		{
			
			this.TableController.DisableChaalButton();
            this.TableController.DisableHammer();
            this.TableController.DisableShowButton();
        }

        public override void Enter()
        {
            base.Enter();
            SoundManager.instance.vibrate();

            // Re-arm the gate and clear the side-show flag for the new turn; without this the
            // action accepted last turn would keep every button blocked.
            AllowButtonClick = true;
            ForcedSideShow = false;

            // Auto-action checkboxes are locked while a turn is running; Exit unlocks them again.
            this.TableController.DisablePackChaalCheckbox();
            this.TableController.DisableShowCheckbox();

            // The local copy shadows the field; the field is what Exit, Stop and the handlers read
            // later.
            int PlayerPosition = Game.GetPlayerTurnPosition();
            this.PlayerPosition = PlayerPosition;

            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            // For another user's turn the state stops here, with the checkboxes already disabled
            // and nothing else set up.
            if (Player.PlayerData.UserID != PlayerConfig.GetPlayerData().UserID)
            {
                return;
            }

            int PreviousPlayerPosition = this.PlayerContainer.FindPreviousPlayer(PlayerPosition);
            this.PreviousPlayerPosition = PreviousPlayerPosition;
            PlayerController PreviousPlayer = this.PlayerContainer.Get(PreviousPlayerPosition);

			Player.ResetBackgroundImage();

            PlayerController myPlayer = this.PlayerContainer.GetMePlayer();
            List<PlayerController> Players = this.PlayerContainer.GetActivePlayers();

            // Side-show test, e.g. four active players with both me and my predecessor seen offers
            // a side show plus the hammer view; if the predecessor is still blind the hammer view
            // is hidden and ForcedSideShow stays false.
            if (Players.Count >= 3 && PreviousPlayerPosition != -1 && PreviousPlayerPosition != PlayerPosition && Player.ChaalType == (long)PlayerChaalType.seen && PreviousPlayer.ChaalType == (long)PlayerChaalType.seen)
            {
                ForcedSideShow = true;
                if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
                {
                    this.TableController.ShowShowButton(true);

                    this.TableController.ShowHammerView();
                    this.TableController.SetHammersValue(Player.Hammers);
                }
            }
            else
            {
                this.TableController.HideHammerView();
            }

            // With exactly two active players, the show button is offered with false, the form
            // used outside the side-show case, but not on the player's first turn.
            if (this.PlayerContainer.GetActivePlayers().Count == 2 && !TeenPattiController.IsPlayerFirstTurn)
            {
                this.TableController.ShowShowButton(false);
            }

            if (PlayerPosition != -1)
            {
                // The turn countdown wave runs only when auto-pack is off; its length is set
                // through a static on PlayerController from the server turn data.
                if (!this.TableController.IsAutoPack())
                {
                    PlayerController.PlayerTurnAnimationTime = Game.PlayerTurnData.Time;
                    Player.ShowWaveView();
                }

                // The label follows the turn holder's chaal type, and any type other than seen or
                // blind gets "Stupid".
                if (Player.ChaalType == (long)PlayerChaalType.seen)
                {
                    this.TableController.SetChaalButtonText("Chaal");
                }
                else if (Player.ChaalType == (long)PlayerChaalType.blind)
                {
                    this.TableController.SetChaalButtonText("Blind");
                }
                else
                {
                    this.TableController.SetChaalButtonText("Stupid");
                }
            }

            // The chaal type of the main-player seat decides which branch of SetChaalAmount is
            // used for the limits.
            long MyChaalType = this.PlayerContainer.GetPlayerUsingLocal(LocalPosition.MAIN_PLAYER).ChaalType;
            decimal MinChaalAmount = 0;
            decimal MaxChaalAmount = 0;
            bool IsChaalEnabled = true;

            // Besides returning the range, SetChaalAmount also pushes it to the chaal amount view.
            SetChaalAmount(MyChaalType, PlayerPosition, out MinChaalAmount, out MaxChaalAmount);

            decimal PlayerScore = Player.GetScore();
            // A score below the minimum disables chaal, e.g. minimum 20 and score 15; this also
            // blocks auto-chaal and auto-show below and disables the buttons at the end.
            if (PlayerScore < MinChaalAmount)
            {
                IsChaalEnabled = false;
            }
            // Once the blind limit is crossed, a blind player is moved towards seeing cards: in
            // BLIND_CHAAL mode the see-cards button is shown, otherwise CardSee is posted, which
            // CardSeeEvent in this state handles.
            if (Player.ChaalType == (long)PlayerChaalType.blind)
            {
                if (Game.MaxBlindLimitCrossed())
                {
                    if (GameController.Instance.TypeOfChaal == RENRADEXChaalType.BLIND_CHAAL)
                    {
                        if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
                        {
                            myPlayer.ShowSeeCardsButton();
                        }
                    }
                    else
                    {
                        if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
                        {
                            this.PostNotification("PlayerController.CardSee");
                        }
                    }
                }
            }
            // A player with no chaal type yet is sent straight to CardSee when the blind limit is
            // crossed, whatever the chaal mode.
            if (Player.ChaalType == (long)PlayerChaalType.none)
            {
                if (Game.MaxBlindLimitCrossed())
                {
                    if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
                    {
                        this.PostNotification("PlayerController.CardSee");
                    }
                }
            }

            // Auto-chaal fires after 2 seconds through the same gated handler as a real click.
            if (this.TableController.IsAutoChaal() && IsChaalEnabled == true)
            {
                StartCoroutine(AutoChall());
            }

            // Auto-pack is not tied to IsChaalEnabled and fires after 1 second, so it wins over
            // auto-chaal or auto-show at 2 seconds; the later one finds the gate closed and does
            // nothing.
            if (this.TableController.IsAutoPack())
            {
                StartCoroutine(AutoPackCoroutine());
            }

            // Auto-show acts like auto-chaal, when the turn offers a show.
            if (this.TableController.IsAutoShow() && IsChaalEnabled == true && this.TableController.ShowButton.gameObject.activeSelf)
            {
                // The show button must already be active at this point, so auto-show only acts
                // when one of the show branches above turned it on.
                StartCoroutine(AutoShow());
            }

            // Not enough chips for the minimum chaal: all three betting actions stay greyed out
            // for this turn.
            if (IsChaalEnabled == false)
            {
                this.TableController.DisableChaalButton();
                this.TableController.DisableHammer();
                this.TableController.DisableShowButton();
            }
        }

        /// <summary>
        /// The amount is passed as a string because ChaalButtonClick parses its args with
        /// Convert.ToDecimal.
        /// </summary>
        public IEnumerator AutoChall() 
        {
            yield return new WaitForSeconds(2f);
            this.ChaalButtonClick(null, this.TableController.GetCurrentChaal().ToString());
        }

        /// <summary>
        /// Undoes the turn's UI changes: it unlocks the checkboxes, hides show and hammer, and
        /// stops the wave. For the local user it re-enables chaal and show so the next turn starts
        /// enabled, while hammer stays disabled.
        /// </summary>
        public override void Exit()
        {
            base.Exit();
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);

            this.TableController.EnablePackChaalCheckbox();
            this.TableController.EnableShowCheckbox();

            if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
            {
                this.TableController.ShowChaalAmountView();

            }

            this.TableController.HideShowButton();
            this.TableController.HideHammerView();

            this.Stop();

            if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
            {
                this.TableController.EnableChaalButton();
            }

            this.TableController.DisableHammer();
            if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
            {
				
                this.TableController.EnableShowButton();
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in RemoveListeners; the two lists must
        /// stay in step or a handler keeps firing after the state is left.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            this.AddObserver(ChaalButtonClick, "TableController.ChaalButtonClick");
            this.AddObserver(WaveAnimEnd, "PlayerController.WaveAnimEnd");
            this.AddObserver(CardSeeEvent, "PlayerController.CardSee");
            this.AddObserver(PackButtonClick, "TableController.PackButtonClick");
            this.AddObserver(ShowEvent, "TableController.ShowButtonClick");
            this.AddObserver(HammerButtonClick, "TableController.HammerClick");
            this.AddObserver(ChallLimtCross, MY_TURN_CHALL_LIMIT_CROSS);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.RemoveObserver(ChaalButtonClick, "TableController.ChaalButtonClick");
            this.RemoveObserver(WaveAnimEnd, "PlayerController.WaveAnimEnd");
            this.RemoveObserver(CardSeeEvent, "PlayerController.CardSee");
            this.RemoveObserver(PackButtonClick, "TableController.PackButtonClick");
            this.RemoveObserver(ShowEvent, "TableController.ShowButtonClick");
            this.RemoveObserver(HammerButtonClick, "TableController.HammerClick");

            this.RemoveObserver(ChallLimtCross, MY_TURN_CHALL_LIMIT_CROSS);
        }

        /// <summary>
        /// Re-evaluates the side-show offer after a card see, since becoming seen can make both the
        /// turn holder and the previous player seen. With two players left it resets to a plain
        /// show.
        /// </summary>
        public void SeeCard()
        {
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);

            int PreviousPlayerPosition = this.PlayerContainer.FindPreviousPlayer(PlayerPosition);
            this.PreviousPlayerPosition = PreviousPlayerPosition;
            PlayerController PreviousPlayer = this.PlayerContainer.Get(PreviousPlayerPosition);

            List<PlayerController> Players = this.PlayerContainer.GetActivePlayers();

            if (Players.Count >= 3 && PreviousPlayerPosition != -1 && PreviousPlayerPosition != PlayerPosition && Player.ChaalType == (long)PlayerChaalType.seen && PreviousPlayer.ChaalType == (long)PlayerChaalType.seen)
            {
                ForcedSideShow = true;
                if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
                {
                    this.TableController.ShowShowButton(true);

                    this.TableController.ShowHammerView();
                    this.TableController.SetHammersValue(Player.Hammers);
                }
            }
            else
            {
                this.TableController.HideHammerView();
            }

            if (this.PlayerContainer.GetActivePlayers().Count == 2)
            {
                ForcedSideShow = false;
                this.TableController.ShowShowButton(false);
            }
        }

        /// <summary>
        /// Repeats the side-show test because the player who left may have been the previous
        /// player. With two players left it offers a plain show, and with one left it stops the
        /// turn visuals.
        /// </summary>
        public override void PlayerLeft(int GlobalPosition)
        {
            base.PlayerLeft(GlobalPosition);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            int PreviousPlayerPosition = this.PlayerContainer.FindPreviousPlayer(PlayerPosition);
            this.PreviousPlayerPosition = PreviousPlayerPosition;
            PlayerController PreviousPlayer = this.PlayerContainer.Get(PreviousPlayerPosition);

            List<PlayerController> Players = this.PlayerContainer.GetActivePlayers();

            if (Players.Count >= 3 && PreviousPlayerPosition != -1 && PreviousPlayerPosition != PlayerPosition && Player.ChaalType == (long)PlayerChaalType.seen && PreviousPlayer.ChaalType == (long)PlayerChaalType.seen)
            {
                ForcedSideShow = true;
                if (Player.PlayerData.UserID == PlayerConfig.GetPlayerData().UserID)
                {
                    this.TableController.ShowShowButton(true);
                    this.TableController.ShowHammerView();
                    this.TableController.SetHammersValue(Player.Hammers);
                }
            }
            else
            {
                this.TableController.HideHammerView();
            }

            if (this.PlayerContainer.GetActivePlayers().Count == 2)
            {
                ForcedSideShow = false;
                this.TableController.ShowShowButton(false);
            }

            if (this.PlayerContainer.GetActivePlayers().Count == 1)
            {
                this.Stop();
            }
        }

        /// <summary>
        /// Computes the allowed chaal range from the previous action and my chaal type. The base
        /// is: none/blind boot, none/seen 2×boot, blind/blind stack, blind/seen 2×stack, seen/blind
        /// stack/2 raised to my own previous chaal, seen/seen stack. The maximum is twice the
        /// minimum, and both are capped at MaxChaal unless it is -1. Any other pair of types leaves
        /// both at 0.
        /// </summary>
        void SetChaalAmount(long MyChaalType, int PlayerPosition, out decimal MinChaalValue, out decimal MaxChaalValue)
        {
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            bool IsMaxChallFree = false;
            // Defaults come from the last chaal recorded in Game by the Play* coroutines.
            int PreviousChalType = Game.PreviousChaalType;
            decimal PreviousStack = Game.PreviousStack;
            {
                // Check with playerdata, if playerdata chalvalue is not null
                string ChalValue = Game.PlayerTurnData.ChalValue;
                Debug.Log("Chal Value from playerData is #######  ".Colored(Colors.red) + ChalValue);
                // Server turn data overrides the defaults when it carries a chaal value; show and
                // side_show count as seen, and an unknown status keeps Game's type. A non-numeric
                // value makes Convert.ToDecimal throw.
                if (!string.IsNullOrEmpty(ChalValue))
                {
                    PreviousStack = Convert.ToDecimal(ChalValue); 
                    string LastChalStatus = Game.PlayerTurnData.LastChalStatus;
                    switch (LastChalStatus)
                    {
                        case "blind":
                            PreviousChalType = (int) PlayerChaalType.blind;
                            break;
                        case "seen":
                            PreviousChalType = (int) PlayerChaalType.seen;
                            break;
                        case "show":
                            PreviousChalType = (int) PlayerChaalType.seen;
                            break;
                        case "side_show":
                            PreviousChalType = (int) PlayerChaalType.seen;
                            break;
                    }
                }
            }

            decimal Score = Player.GetScore();
            decimal MinChaalAmount = 0;
            decimal MaxChaalAmount = 0;
            decimal ChaalAmount = 0;
            // MaxChaal of -1 means no table cap; the clamps below are skipped and the maximum can
            // rise to the whole score.
            if (Game.MaxChaal == -1)
            {
                IsMaxChallFree = true;
            }

            if (PreviousChalType == (int)PlayerChaalType.none)
            { // boot

                if (MyChaalType == (long)PlayerChaalType.blind)
                {
                    MinChaalAmount = Game.BootAmount;
                    JsonFx.Json.JsonWriter writer = new JsonFx.Json.JsonWriter();
                    String s = writer.Write(Game);
                    Debug.Log(s.Colored(Colors.maroon));


                    if (MinChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MinChaalAmount = Game.MaxChaal;
                    }
                    MaxChaalAmount = 2 * MinChaalAmount;
                    if (MaxChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MaxChaalAmount = Game.MaxChaal;
                    }
                    // Uncapped table: a player holding more than the doubled amount may bet up to
                    // the full score.
                    if (Score > MaxChaalAmount && IsMaxChallFree)
                    {
                        MaxChaalAmount = Score;
                    }
                    // If the score covers the minimum but not the maximum, the range collapses to
                    // the minimum only, e.g. min 20, max 40, score 30 gives max 20.
                    if (Score < MaxChaalAmount && Score >= MinChaalAmount)
                    {
                        MaxChaalAmount = MinChaalAmount;
                    }

                    ChaalAmount = MinChaalAmount;
                }
                else if (MyChaalType == (long)PlayerChaalType.seen)
                {
                    MinChaalAmount = Game.BootAmount * 2;
                    if (MinChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MinChaalAmount = Game.MaxChaal;
                    }
                    MaxChaalAmount = MinChaalAmount * 2;
                    if (MaxChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MaxChaalAmount = Game.MaxChaal;
                    }
                    if (Score > MaxChaalAmount && IsMaxChallFree)
                    {
                        MaxChaalAmount = Score;
                    }
                    if (Score < MaxChaalAmount && Score >= MinChaalAmount)
                    {
                        MaxChaalAmount = MinChaalAmount;
                    }
                    ChaalAmount = MinChaalAmount;
                }
            }
            else if (PreviousChalType == (int)PlayerChaalType.blind)
            {
                if (MyChaalType == (long)PlayerChaalType.blind)
                {
                    MinChaalAmount = PreviousStack;
                    if (MinChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MinChaalAmount = Game.MaxChaal;
                    }
                    MaxChaalAmount = 2 * MinChaalAmount;
                    if (MaxChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MaxChaalAmount = Game.MaxChaal;
                    }
                    if (Score > MaxChaalAmount && IsMaxChallFree)
                    {
                        MaxChaalAmount = Score;
                    }
                    if (Score < MaxChaalAmount && Score >= MinChaalAmount)
                    {
                        MaxChaalAmount = MinChaalAmount;
                    }
                    ChaalAmount = MinChaalAmount;
                }
                else if (MyChaalType == (long)PlayerChaalType.seen)
                {
                    MinChaalAmount = PreviousStack * 2;
                    if (MinChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MinChaalAmount = Game.MaxChaal;
                    }
                    MaxChaalAmount = MinChaalAmount * 2;
                    if (MaxChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MaxChaalAmount = Game.MaxChaal;
                    }
                    if (Score > MaxChaalAmount && IsMaxChallFree)
                    {
                        MaxChaalAmount = Score;
                    }
                    if (Score < MaxChaalAmount && Score >= MinChaalAmount)
                    {
                        MaxChaalAmount = MinChaalAmount;
                    }
                    ChaalAmount = MinChaalAmount;
                }
            }
            else if (PreviousChalType == (int)PlayerChaalType.seen)
            {
                if (MyChaalType == (long)PlayerChaalType.blind)
                {
                    // Blind after a seen chaal pays half, e.g. stack 40 gives 20, but never less
                    // than my own previous chaal (-1 means none yet).
                    MinChaalAmount = PreviousStack / 2;
                    decimal myPreviousChaal = Player.PreviousChaal;
                    if (myPreviousChaal != -1 && MinChaalAmount < myPreviousChaal)
                    {
                        MinChaalAmount = myPreviousChaal;
                    }
                    if (MinChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MinChaalAmount = Game.MaxChaal;
                    }
                    MaxChaalAmount = 2 * MinChaalAmount;
                    if (MaxChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MaxChaalAmount = Game.MaxChaal;
                    }
                    if (Score > MaxChaalAmount && IsMaxChallFree)
                    {
                        MaxChaalAmount = Score;
                    }
                    if (Score < MaxChaalAmount && Score >= MinChaalAmount)
                    {
                        MaxChaalAmount = MinChaalAmount;
                    }
                    ChaalAmount = MinChaalAmount;
                }
                else if (MyChaalType == (long)PlayerChaalType.seen)
                {
                    MinChaalAmount = PreviousStack;
                    if (MinChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MinChaalAmount = Game.MaxChaal;
                    }
                    MaxChaalAmount = 2 * MinChaalAmount;
                    if (MaxChaalAmount > Game.MaxChaal && !IsMaxChallFree)
                    {
                        MaxChaalAmount = Game.MaxChaal;
                    }
                    if (Score > MaxChaalAmount && IsMaxChallFree)
                    {
                        MaxChaalAmount = Score;
                    }
                    if (Score < MaxChaalAmount && Score >= MinChaalAmount)
                    {
                        MaxChaalAmount = MinChaalAmount;
                    }
                    ChaalAmount = MinChaalAmount;
                }
            }
            MinChaalValue = MinChaalAmount;
            MaxChaalValue = MaxChaalAmount;

            if (Score < MaxChaalAmount)
            {
                this.TableController.ShowChaalAmountView(MinChaalAmount, MinChaalAmount, ChaalAmount);
            }
            else
            {
                this.TableController.ShowChaalAmountView(MaxChaalAmount, MinChaalAmount, ChaalAmount);
            }

            Debug.Log("MinChal Value is ######".Colored(Colors.magenta) + MinChaalValue + "  Max Chal Value is ####".Colored(Colors.magenta) + MaxChaalValue);
        }

        /// <summary>
        /// Delayed by 2 seconds like auto-chaal; ShowEvent ignores its arguments, so nulls are
        /// passed.
        /// </summary>
        IEnumerator AutoShow()
        {
            yield return new WaitForSeconds(2f);
            this.ShowEvent(null, null);
        }

        /// <summary>
        /// Fires 1 second into the turn, before the 2-second auto-chaal and auto-show.
        /// </summary>
        IEnumerator AutoPackCoroutine()
        {
            yield return new WaitForSeconds(1f);
            this.PackButtonClick(null, null);
        }

        /// <summary>
        /// args must be a decimal amount as a string. The gate closes before anything is sent, so a
        /// double click sends one chaal, and it stays closed until the next Enter.
        /// </summary>
        void ChaalButtonClick(object sender, object args)
        {
            if (!AllowButtonClick)
            {
                return;
            }

            SoundManager.instance.StartAudioClickSound();
            AllowButtonClick = false;
            string ChaalAmount = (string)args;

            decimal Chaal = Convert.ToDecimal(ChaalAmount);

            int MyChaalType = this.PlayerContainer.Get(PlayerPosition).ChaalType;

            Debug.Log(("################ChaalButtonClick:::::1" + DateTime.Now).Colored(Colors.red));
            Controller.PlayChaalOnPlayers(Chaal, MyChaalType);
        }

        /// <summary>
        /// Gated like the other actions; after the pack is sent, SEND_ACTION_MESSAGE carries
        /// "Packed" to any listener.
        /// </summary>
        void PackButtonClick(object sender, object args)
        {
            if (!AllowButtonClick)
            {
                return;
            }
            SoundManager.instance.StartAudioMyPackSound();

            AllowButtonClick = false;
            Controller.SendPackEvent();
            this.PostNotification(
                                            MyTurn.SEND_ACTION_MESSAGE,
                                            "Packed");
        }

        /// <summary>
        /// Recomputes the limits as a seen player after the cards are looked at. SetChaalAmount
        /// drops the maximum to the minimum whenever the score lies between them, so comparing the
        /// score with the maximum here disables the buttons in the same cases as Enter's check
        /// against the minimum.
        /// </summary>
        void CardSeeEvent(object sender, object args)
        {
            decimal MinChaalAmount = 0;
            decimal MaxChaalAmount = 0;
            bool IsChaalEnabled = true;

            SetChaalAmount((long)PlayerChaalType.seen, PlayerPosition, out MinChaalAmount, out MaxChaalAmount);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            decimal PlayerScore = Player.GetScore();
            if (PlayerScore < MaxChaalAmount)
            {
                IsChaalEnabled = false;
            }

            if (PlayerPosition != -1)
            {
                if (Player.ChaalType == (long)PlayerChaalType.seen)
                {
                    this.TableController.SetChaalButtonText("Chaal");
                }
                else if (Player.ChaalType == (long)PlayerChaalType.blind)
                {
                    this.TableController.SetChaalButtonText("Blind");
                }
                else
                {
                    this.TableController.SetChaalButtonText("Stupid");
                }
            }

            if (IsChaalEnabled == false)
            {
                this.TableController.DisableChaalButton();
                this.TableController.DisableHammer();
                this.TableController.DisableShowButton();
            }
        }

        /// <summary>
        /// The turn countdown ran out: the turn is sent as a pack and reported as "Time Out". The
        /// static TimeOutCount is raised, and at 2 or more the player is flagged as kicked and sent
        /// back to the lobby.
        /// </summary>
        void WaveAnimEnd(object sender, object args)
        {
            AllowButtonClick = false;
            Controller.SendPackEvent();
            
            this.PostNotification(
                                SEND_ACTION_MESSAGE,
                                "Time Out");
            
            TableController.TimeOutCount++;
            if (TableController.TimeOutCount >= 2)
            {
                GameController.IsKickedPlayerByTimeOut = true;
                TableController.Instance.BackToLobby();
            }
        }

        /// <summary>
        /// Show and side show both target the previous seat with the current chaal amount;
        /// ForcedSideShow, set by Enter, SeeCard or PlayerLeft, picks which request goes to
        /// Controller.
        /// </summary>
        void ShowEvent(object sender, object args)
        {
            if (!AllowButtonClick)
            {
                return;
            }

            SoundManager.instance.StartAudioSimpleShowSound();
            AllowButtonClick = false;
            decimal Chaal = this.TableController.GetCurrentChaal();
            int MyChaalType = this.PlayerContainer.Get(PlayerPosition).ChaalType;
            int From = PlayerPosition;
            int To = PreviousPlayerPosition;

            if (To == -1)
            {
                Debug.Log("You failed programmer, Check the condition");
            }
            if (ForcedSideShow)
            {
                Controller.SideShowPlayer(Chaal, MyChaalType, From, To);
            }
            else
            {
                Controller.ShowPlayer(Chaal, MyChaalType, From, To);
            }
        }

        /// <summary>
        /// A hammer costs 15, e.g. 20 hammers leaves 5. With fewer than 15 the method returns
        /// before closing the gate, so the player can still choose another action, although the
        /// sound has already played.
        /// </summary>
        void HammerButtonClick(object sender, object args)
        {
            if (!AllowButtonClick)
            {
                return;
            }

            SoundManager.instance.StartAudioHammerSound();
            PlayerController player = this.PlayerContainer.Get(PlayerPosition);
            if (player != null)
            {
                if (player.Hammers < 15)
                    return;
            }
            AllowButtonClick = false;
            // call the deduction of hammer

            player.SetHammers(player.Hammers - 15);

            decimal Chaal = this.TableController.GetCurrentChaal();
            int MyChaalType = this.PlayerContainer.Get(PlayerPosition).ChaalType;
            int From = PlayerPosition;
            int To = PreviousPlayerPosition;

            if (To == -1)
            {
                Debug.Log("You failed programmer, Check the condition");
            }

            Controller.HammerPlayer(Chaal, MyChaalType, From, To);
        }

        /// <summary>
        /// Hides the wave view, stops any stored coroutines and restores the player background;
        /// Exit, PlayerLeft (one player left) and every Play* coroutine call it.
        /// </summary>
        void Stop()
        {
            PlayerController Player = null;
            if (PlayerPosition != -1)
            {
                Player = this.PlayerContainer.Get(PlayerPosition);
                Player.HideWaveView();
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
            if (Player != null)
            {
                Player.ResetBackgroundImage();
            }
        }

        /// <summary>
        /// Records the chaal in Game as the previous stack and type so the next turn's
        /// SetChaalAmount builds on it. It deducts the chaal from the turn holder, e.g. score 500
        /// and chaal 20 leave 480, then animates the chips and the table amount in order. It calls
        /// ActionFinish, then waits 2 more seconds. Unlike the show, side-show and hammer
        /// coroutines, it does not add to Game's chips-on-table total itself.
        /// </summary>
        public IEnumerator PlayChaal(decimal ChaalValue, int ChaalType, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);

            Player.ShowChaalAmountView(ChaalValue, ChaalType);

            if (Player != null)
            {
                Debug.Log(("################PlayChaal:::::Final::Pot::Animation:::::3" + DateTime.Now).Colored(Colors.red));
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();

                Player.SetScore(PlayerScore - ChaalValue);
				yield return StartCoroutine(Player.MoveChaalView(ChaalValue, this.TableController));
				yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue, false));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
			yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// Adds the amount to the table total and records it like a chaal. The score is taken from
        /// the turn holder's seat, while From shows the amount. After the chips move, From's show
        /// animation plays towards To's show view, and only then does ActionFinish run.
        /// </summary>
        public IEnumerator PlayShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();
            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);

            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            PlayerController FromPlayer = this.PlayerContainer.Get(From);
            PlayerController ToPlayer = this.PlayerContainer.Get(To);
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                string UserId = PlayerConfig.GetPlayerData().UserID;
                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue, this.TableController));

                yield return StartCoroutine(FromPlayer.ShowViewAnim(ToPlayer.ShowView));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }



        /// <summary>
        /// Same bookkeeping as PlayShow (table total, previous stack and type, the turn holder's
        /// score) but with no show animation before ActionFinish.
        /// </summary>
        public IEnumerator PlaySideShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();

            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);

            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            PlayerController FromPlayer = this.PlayerContainer.Get(From);
            
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                string UserId = PlayerConfig.GetPlayerData().UserID;
                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue, this.TableController));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }
        /// <summary>
        /// Same bookkeeping as PlaySideShow; the hammer count itself is reduced earlier in
        /// HammerButtonClick.
        /// </summary>
        public IEnumerator PlayHammer(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();

            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);

            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            PlayerController FromPlayer = this.PlayerContainer.Get(From);
            
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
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
        /// Posts MY_TURN_TIME_COMPLETE once 10 seconds have passed after it is started.
        /// </summary>
        IEnumerator WaitForSomething()
        {
            yield return new WaitForSeconds(10.0f);
            this.PostNotification(MY_TURN_TIME_COMPLETE);
        }
    }
}
