/*
 * Handles the pause between hands. On entry it clears the player container, the table view, Game
 * and every available player back to a blank blind state. It then shows the next-game message with
 * wait text based on whether the user is seated and how many players are active. One frame later
 * it sends the game-complete event when the container reports a valid user. While waiting,
 * PlayerJoin seats newly joined network players as guests using the profile JSON in their custom
 * properties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class NextGameWaitState : BaseGameState
    {
        /// <summary>
        /// Set true when Countdown finishes its 4.3-second wait.
        /// </summary>
        bool bTimerComplete = false;

        /// <summary>
        /// Seconds accumulated by Update, wrapped back to 0 once past 4.
        /// </summary>
        float ElapsedTime;
        int CountMessage;

        public NextGameWaitState()
        {

        }
        public override void Enter()
        {
            Debug.Log("NextGameWaitState ENTER".Colored(Colors.red));

            base.Enter();

            StartCoroutine(WaitForNextGame());
        }

        /// <summary>
        /// Wraps PrepareNextGame so Enter starts a single coroutine.
        /// </summary>
        IEnumerator WaitForNextGame()
        {
            yield return StartCoroutine(PrepareNextGame());
        }

        /// <summary>
        /// ResetTable must run first, because it hides the next-game message that is shown again
        /// right after it.
        /// </summary>
        IEnumerator PrepareNextGame()
        {

            ResetTable();

            this.TableController.ShowNextGameMessage();

            // Wait text: a seated user alone at the table sees "Searching new player...", and an
            // unseated user sees "Take seat to play game!". Other cases leave the text unchanged.
            if (this.PlayerContainer.GetMePlayer().IsPlayer && this.PlayerContainer.GetActivePlayers().Count == 1)
            {
                this.TableController.SetWaitMessage("Searching new player...");
            }
            else if (!this.PlayerContainer.GetMePlayer().IsPlayer)
            {
                this.TableController.SetWaitMessage("Take seat to play game!");
            }

            // Wait one frame after the reset before sending the game-complete event.
            yield return null;
            if (this.PlayerContainer.isValidUser())
            {
                Controller.SendGameCompleteEvent();
            }

        }

        /// <summary>
        /// Returns the table, the containers and Game to their start-of-hand state, then sets the
        /// chaal label by chaal mode and the invite panel by game type.
        /// </summary>
        void ResetTable()
        {
            this.PlayerContainer.Reset();
            this.TableController.Reset();
            Game.Reset();

            this.TableController.HideNextGameMessage();
            this.TableController.HideFooterView();
            this.TableController.HideHukumCard();
            this.TableController.HideChatViews();
            this.TableController.HideSideShowFrom();
            this.TableController.HideSideShowTo();

            this.TableController.HideHammerView();
            this.TableController.ResetCheckboxs();
            this.TableController.PotPanel.Reset();
            this.TableController.PotPanel.HidePot();
            this.TableController.HideAnimPot();
            this.TableController.HideNextGameGuestMessage();
            this.TableController.ShowGameMode();
            this.TableController.HideDealerMessageView();
            this.TableController.HideRings();

            if (GameController.Instance.TypeOfChaal == RENRADEXChaalType.BLIND_CHAAL) {
                this.TableController.SetChaalButtonText("Blind");
            }
            else
            {
                this.TableController.SetChaalButtonText("Chaal");
            }

            if (this.GameType == AssemblyCSharp.GameType.PRIVATE_TABLE)
            {
                this.TableController.HideInvitePannel();
                string roomName = GameController.Instance.RoomName ;
                if (!string.IsNullOrEmpty(roomName))
                {

                    // The invite code is the part after the underscore, e.g. room name "room_ABC"
                    // gives "ABC"; names without exactly one underscore set no code.
                    string[] nameArray = roomName.Split(new[] { '_' });
                    if (nameArray.Length == 2)
                    {
                        this.TableController.SetInviteCode(nameArray[1]);
                    }
                }
            }
            else
            {
                this.TableController.HideInvitePannel();
            }


            // Every available seat goes back to the blind type with PreviousChaal -1, which
            // SetChaalAmount reads as no previous chaal, and is hidden until it is shown again.
            foreach (PlayerController PC in AvailablePlayers)
            {
                PC.PlayerType = 0;

                PC.GetComponent<DisabledState>().ActiveState();

                PC.IsBot = false;
                PC.HideChaalAmountView();
                PC.ResetCardImages();
                PC.StopAnimation();
                PC.ResetCardAnimator();
                PC.Hide();
                PC.HideHammer();
                PC.HideWinnerTextImage();
                PC.ChaalType = (int)PlayerChaalType.blind;
                PC.PreviousChaal = -1;
                PC.HideCardsPanel();
                PC.HideShowView();
                PC.SetDealer(false);
                PC.HideState();
                PC.HideWaveView();
                PC.HideWinnerWheal();
            }
        }

        public override void Exit()
        {
            base.Exit();
            Debug.Log("NextGameWaitState EXIT".Colored(Colors.red));
            this.TableController.HideNextGameMessage();
        }

        /// <summary>
        /// Hides the sit-here panel when the join is the user's own Photon ID. A joiner found on
        /// the network is added as a guest at PlayerPos and shown. The profile custom property is
        /// parsed into PlayerDataModel only when it is non-empty. An unknown Photon ID is only
        /// logged.
        /// </summary>
        public override void PlayerJoin(int PlayerPos, int PhotonID)
        {
            if (PhotonID == PlayerConfig.GetPlayerData().PhotonID)
            {
                HideSitHerePanelOnTable();
            }

            PhotonPlayer NewPlayer = PhotonPlayer.Find(PhotonID);
            if (NewPlayer != null)
            {

                Debug.Log("########################PlayerJoin #############################");

                this.PlayerContainer.AddGuestPlayer(PlayerPos, PhotonID);
                PlayerController Player = this.PlayerContainer.Get(PlayerPos);
                Player.PlayerType = 0;
                Player.GlobalPosition = PlayerPos;
                Player.PhotonID = PhotonID;

                ExitGames.Client.Photon.Hashtable customProperties = NewPlayer.customProperties;
                string data = (string)customProperties["profile"];

                this.PlayerContainer.Get(PlayerPos).Show();
                if (!string.IsNullOrEmpty(data))
                {
                    PlayerDataModel PlayerData = JsonUtility.FromJson<PlayerDataModel>(data);
                    Player.SetData(PlayerData);
                }

                Player.ShowPlayerScore();

            }
            else
            {
                Debug.Log("Photon Id not found");
            }

        }

        /// <summary>
        /// Runs every frame and wraps ElapsedTime to 0 once it passes 4 seconds.
        /// </summary>
        void Update()
        {

            ElapsedTime += Time.deltaTime;
            if (ElapsedTime > 4f )
            {

                ElapsedTime = 0;

            }

        }

        /// <summary>
        /// Adds one frame's time to ElapsedTime, waits 4.3 seconds, then raises bTimerComplete.
        /// </summary>
        public IEnumerator Countdown()
        {
            ElapsedTime = ElapsedTime + Time.deltaTime;
            yield return new WaitForSeconds(4.3f);
            bTimerComplete = true;
        }

    }
}
