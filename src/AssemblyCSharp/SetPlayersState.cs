/*
 * Fills in every seat when players are placed. Each available seat is made visible with its invite
 * and sit-here panels hidden, and then SetUserData loads that seat's profile. Bot seats read a
 * JSON profile from the room's "BotProperties" property, and human seats read the "profile"
 * property of their Photon player. Seats with no Photon player become sit-here or invite prompts.
 */
using ExitGames.Client.Photon;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
    public class SetPlayersState : BaseGameState
    {
        public SetPlayersState()
        {
        }

        public override void Enter()
        {
            base.Enter();
            Debug.Log("SetPlayersState:::::Enter");
                foreach (PlayerController Player in PlayerContainer.GetAllAvailablePlayers())
                {
                    Player.Show();
                    Player.HideInvite();
                    Player.HideSitHerePanel();
                    SetUserData(Player.PhotonID, Player);

                }
        }

        public override void Exit()
        {
            base.Exit();
            Debug.Log("SetPlayersState::::Exit");
        }

        private void SetUserData(int PhotonID, PlayerController PlayerController)
        {
            // Every bot seat is given data parsed from the same room-wide property, and the bot
            // flag is set only when that JSON yields a model.
            if (BotPhotonID.IsBot(PhotonID))
            {
                string Customproperties = (string)PhotonNetwork.room.customProperties["BotProperties"];
                PlayerDataModel PlayerData = UnityEngine.JsonUtility.FromJson<PlayerDataModel>(Customproperties);

                if (PlayerData != null)
                {
                    PlayerController.SetData(PlayerData);
                    PlayerController.IsBot = true;
                    PlayerController.ShowPlayerName();
                    PlayerController.ShowPlayerScore();
                }
            }
            else
            {
                PhotonPlayer Player = PhotonPlayer.Find(PhotonID);

                if (Player != null)
                {

                    // A profile is applied only to seats marked as players and only when the
                    // "profile" property is non-empty; otherwise the seat keeps its current data.
                    if (PlayerController.IsPlayer)
                    {
                        ExitGames.Client.Photon.Hashtable CustomProperties = Player.customProperties;

                        string Profile = (string)CustomProperties["profile"];

                        if (!string.IsNullOrEmpty(Profile))
                        {

                            PlayerDataModel PlayerData = JsonUtility.FromJson<PlayerDataModel>(Profile);

                            PlayerController.SetData(PlayerData);
                            PlayerController.ShowPlayerName();
                            PlayerController.ShowPlayerScore();
                        }

                    }
                }
                else
                {
                    // An empty seat offers sit-here when the local Photon player holds no active
                    // seat, and an invite when that player is already seated.
                    int MyId = PhotonNetwork.player.ID;
                    var mySeat = PlayerContainer.GetActivePlayers().Where(r => r.PhotonID == MyId).FirstOrDefault();

                    if (mySeat == null)
                    {
                        PlayerController.ShowSitHerePanel(); //show sit here
                    }
                    else
                    {
                        PlayerController.ShowInvite();  //show invite

                    }
                }
            }
        }
    }
}
