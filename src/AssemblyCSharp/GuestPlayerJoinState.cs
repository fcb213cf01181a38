/*
 * Rebuilds the table view from a server game record when the local client joins, or comes back to,
 * a game already in progress. SyncGame handles a joining guest. It clears every seat, aligns the
 * seats to the local player's recorded position and registers each recorded actor as active, guest
 * or packed. It then fills each seat from Photon player or bot properties through SetUserData.
 * SyncGameForegroundPlayer does the same rebuild for a returning player and also gives back the
 * local player's action buttons. Both run two passes over the record: the first registers state
 * and profiles, the second shows and restores the seats.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AssemblyCSharp {
/// <summary>
/// Game state used when a client syncs into a game already under way; Enter and Exit only defer to
/// the base state.
/// </summary>
public class GuestPlayerJoinState : BaseGameState {
	

	public GuestPlayerJoinState():base(){
        
    }
	public override void Enter () {
		base.Enter();
	}
	public override void Exit () {
		base.Exit();
	}

    /// <summary>
    /// Rebuilds every seat for a guest from the record in two passes. The first pass registers each
    /// actor's state and loads its profile, so each seat already has its PhotonID and data before
    /// RestorePlayer runs in the second. Null entries in UserData are skipped in both passes.
    /// </summary>
    public void SyncGame(model.GuestGameRecord gameRecord)
    {
        PlayerContainer.Reset();
        // Returns every seat to a hidden, non-bot, disabled default so nothing from an earlier
        // game shows through; only seats the record fills are shown again.
        foreach (PlayerController p in PlayerContainer.GetAllAvailablePlayers())
        {
            p.PlayerType = (int)Enumeration.PlayerType.PLAYER;
            p.GetComponent<DisabledState>().ActiveState();
            p.IsBot = false;
            p.HideChaalAmountView();
            p.ResetCardImages();
            p.StopAnimation();
            p.ResetCardAnimator();
            p.Hide();
            p.ResetPlayerImage();
            p.HideHammer();
            p.HideWinnerTextImage();
            p.ChaalType = Enumeration.ChaalType.CHAAL;
            p.PreviousChaal = -1;
            p.HideCardsPanel();
            p.HideShowView();
            p.SetDealer(false);
            p.HideState();
            p.HideWaveView();
            p.HideWinnerWheal();
            p.HideSitHerePanel();
        }
        int myID = PhotonNetwork.player.ID;
        // Finds the local client's seat index in the record by its Photon actor number; if the
        // local actor is not in the record, FirstOrDefault gives 0. For example, a record placing
        // actor 7 at position 3 yields 3 when the local ID is 7.
        int currRawPlayerPosition = gameRecord.UserData.Where(x => x.ActorNr == myID).Select(x => x.Position).FirstOrDefault();

        // Set before both loops, so every PlayerContainer.Get below runs after the offset is
        // applied.
        PlayerContainer.SetOffset(currRawPlayerPosition);

        List<model.UserData> userDataList = gameRecord.UserData;
        foreach (model.UserData data in userDataList)
        {

            if (data != null)
            {
                PlayerController p = PlayerContainer.Get(data.Position);
                // Entries with ActorNr 0 skip state registration and keep the reset defaults, but
                // still have their position and PhotonID written below.
                if (data.ActorNr != 0)
                {
                    p.IsPlayer = data.ActorDetail.IsPlayer;
                    // The state string picks the container list and the PlayerType: "Active" gives
                    // PLAYER, "InActive" gives WAITING_FOR_CHAAL and "Pack" gives PACK; any other
                    // value registers nothing.
                    if (data.ActorDetail.PlayerState.Equals("Active"))
                    {
                        PlayerContainer.AddActivePlayer(data.Position, data.ActorNr);
                        Debug.Log("Playercontainer added::::"+ data.ActorNr);
                        p.PlayerType = (int)Enumeration.PlayerType.PLAYER;
                    }
                    else if (data.ActorDetail.PlayerState.Equals("InActive"))
                    {
                        PlayerContainer.AddGuestPlayer(data.Position, data.ActorNr);
                        Debug.Log("Playercontainer added::::" + data.ActorNr);
                        p.PlayerType = (int)Enumeration.PlayerType.WAITING_FOR_CHAAL;
                    }
                    else if (data.ActorDetail.PlayerState.Equals("Pack"))
                    {
                        PlayerContainer.AddPackPlayer(data.Position, data.ActorNr);
                        Debug.Log("Playercontainer added::::" + data.ActorNr);
                        p.PlayerType = (int)Enumeration.PlayerType.PACK;
                    }
                }
                p.GlobalPosition = data.Position;
                p.PhotonID = data.ActorNr;

                // A PlayerType of "D" marks the dealer; if several entries carry it, the last one
                // in record order wins.
                if (data.ActorDetail.PlayerType.Equals("D"))
                {
                    Game.DealerPos = data.Position;
                }
                // Runs inside the registration pass, so when SetUserData checks the active players
                // for the local seat, it only sees actors registered from earlier records.
                SetUserData(data.ActorDetail.ActorNr, PlayerContainer.Get(data.Position));
            }
        }

        foreach (model.UserData data in userDataList)
        {

            if (data != null)
            {

                PlayerController p = PlayerContainer.Get(data.Position);
                p.InBackground = data.ActorDetail.IsBackground;

                // Only seats flagged IsPlayer are restored; opponents get their cards panel shown,
                // while the local user's own panel, matched by UserId, stays hidden.
                if (data.ActorDetail.IsPlayer)
                {
                    p.Show();
                    p.RestorePlayer(data);

                    if(data.ActorDetail.UserId != PlayerConfig.GetPlayerData().UserID)
                        p.ShowCardsPanel();
                    else
                        p.HideCardsPanel();
                }
                if (p is MyPlayerController)
                {
                    p.Show();
                    p.ShowPlayerName();
                    p.ShowPlayerScore();
                }

                // Other seats show their state label; the local seat instead leaves the disabled
                // state that the reset loop activated for every seat.
                if (p is MyPlayerController == false)
                {
                    p.ShowState();
                }
                else
                {
                    p.GetComponent<DisabledState>().DeActiveState();
                }

            }
        }
        // Seats still not marked as players end with the invite shown and the sit-here panel
        // hidden, overriding whichever of the two SetUserData showed.
        var dummyPlayers = PlayerContainer.GetAllAvailablePlayers().Where(x => (x.IsPlayer == true) == false).ToList();
        foreach(var x in dummyPlayers)
        {
            x.HideSitHerePanel();
            x.ShowInvite();
            Debug.Log(x + StringLoggingExtensions.Colored(" Hide Sit Here Panel", Colors.red));
        }
        // For Hukum games the table card is the first non-zero HukumCard in record order, or 0
        // when no entry has one.
        if (GameType == GameType.HUKUM)
        {
							TableController.ShowHukumCard ();
							int card = 0;
            foreach (model.UserData data in gameRecord.UserData)
            {
                if (data.HukumCard != 0)
                {
                    card = data.HukumCard;
                    break;
                }
            }
							TableController.SetHukumCardImage (card);
						}

        Game.SetChipsOnTable(Convert.ToDecimal(gameRecord.CurrentPotValue));
        // The pot text is read back from Game after setting it, so the view and Game show the same
        // value.
        TableController.SetPotChipsValue(Game.GetChipsOnTable().ToString());
        TableController.PotPanel.ShowPot();
        // Guests see the next-game message; SyncGameForegroundPlayer hides it instead.
        TableController.ShowNextGameGuestMessage ();
        TableController.ShowFooterview();
        TableController.ShowChatButton ();
        TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);

    }







    /// <summary>
    /// Rebuilds the table for a client coming back to the foreground. Unlike SyncGame, it resets
    /// the seats in Controller.AvailablePlayers and restores every recorded seat rather than only
    /// players. It also turns the local player's controls back on according to their recorded
    /// state.
    /// </summary>
    public void SyncGameForegroundPlayer(model.GuestGameRecord gameRecord)
    {
        PlayerContainer.Reset();
        //Hide all player.
        foreach (PlayerController p in Controller.AvailablePlayers)
        {
            p.PlayerType = (int)Enumeration.PlayerType.PLAYER;
            p.GetComponent<DisabledState>().ActiveState();
            p.IsBot = false;
            p.HideChaalAmountView();
            p.ResetCardImages();
            p.StopAnimation();
            p.ResetCardAnimator();
            p.Hide();
            p.ResetPlayerImage();
            p.HideHammer();
            p.HideWinnerTextImage();
            p.ChaalType = Enumeration.ChaalType.CHAAL;
            p.PreviousChaal = -1;
            p.HideCardsPanel();
            p.HideShowView();
            p.SetDealer(false);
            p.HideState();
            p.HideWaveView();
            p.HideWinnerWheal();
        }

        // Only logs active players whose PhotonID differs from a record entry; it changes no
        // state.
        foreach (PlayerController p in PlayerContainer.GetActivePlayers())
        {
            foreach (model.UserData data in gameRecord.UserData)
            {
                if (p.PhotonID != data.ActorNr)
                {
                    print("UserId is: " + data.ActorNr + "::::PlayerId is"+ p.PhotonID);
                }
            }
        }

        int myID = PhotonNetwork.player.ID;

        // The offset comes from the first record matching the local actor; with no match,
        // SetOffset is not called at all.
        foreach (model.UserData mydata in gameRecord.UserData)
        {
            if(myID == mydata.ActorNr)
            {
                PlayerContainer.SetOffset(mydata.Position);
                break;
            }
        }



        //Set Chips Count On Table
        Game.SetChipsOnTable(Convert.ToDecimal(gameRecord.CurrentPotValue));

        TableController.SetPotChipsValue(Game.GetChipsOnTable().ToString());

        TableController.PotPanel.ShowPot();

        TableController.HideNextGameGuestMessage();

        TableController.ShowFooterview();

        TableController.ShowChatButton();

        int myPhotonID = PhotonNetwork.player.ID;

        List<model.UserData> userDataList = gameRecord.UserData;
        foreach (model.UserData data in userDataList)
        {
            if (data != null)
            {
                VLog.d(StringLoggingExtensions.Colored( this.GetType().Name, Colors.darkblue) + ":::::SyncGameForegroundPlayer::::::::::::::::Player State:::::" + data.ActorDetail.PlayerState);

                // A null PlayerState matches none of the branches, so the entry is registered in
                // no list, but its seat is still filled below.
                if (data.ActorDetail.PlayerState != null && data.ActorDetail.PlayerState.Equals("Active"))
                {
                    PlayerContainer.AddActivePlayer(data.Position, data.ActorNr);


                    // A local player recorded as Active gets back the pack and chaal buttons, both
                    // checkboxes and the chaal amount view.
                    if (data.ActorNr == myPhotonID)
                    {
                        TableController.ShowPackButton();
                        TableController.ShowChaalButton();
                        TableController.EnablePackChaalCheckbox();
                        TableController.EnableShowCheckbox();
                        TableController.ShowChaalAmountView();
                    }

                }
                else if (data.ActorDetail.PlayerState != null && data.ActorDetail.PlayerState.Equals("InActive"))
                {

                    PlayerContainer.AddGuestPlayer(data.Position, data.ActorNr);
                    // A local player recorded as InActive only gets the game limit view, the same
                    // as a packed one.
                    if (data.ActorNr == myPhotonID)
                    {
                        TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
                    }
                }
                else if (data.ActorDetail.PlayerState != null && data.ActorDetail.PlayerState.Equals("Pack"))
                {
                    PlayerContainer.AddPackPlayer(data.Position, data.ActorNr);
                    if (data.ActorNr == myPhotonID)
                    {
                        TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
                    }
                }


                // Re-applied for every record entry, with the first non-zero HukumCard in record
                // order (0 if none), as in SyncGame.
                if (GameType == GameType.HUKUM)
                {
                    TableController.ShowHukumCard();
                    TableController.SetHukumCardImage(gameRecord.UserData.Select(x => x.HukumCard).FirstOrDefault(x => x != 0));
                }
                PlayerController p = PlayerContainer.Get(data.Position);
                p.InBackground = data.ActorDetail.IsBackground;
                p.GlobalPosition = data.Position;
                p.PhotonID = data.ActorNr;

                if (data.ActorDetail.PlayerState != null && data.ActorDetail.PlayerType.Equals("D"))
                {
                    Game.DealerPos = data.Position;
                }


                PlayerContainer.Get(data.Position).Show();
                // As in SyncGame, SetUserData runs during registration, so its active-seat check
                // only sees actors from earlier records.
                SetUserData(data.ActorDetail.ActorNr, PlayerContainer.Get(data.Position));

            }
        }

        // The second pass shows and restores every non-null entry, whatever its IsPlayer flag; the
        // local seat also shows its name, other seats only their score.
        foreach (model.UserData data in userDataList)
        {
            if (data != null)
            {
                PlayerController p = PlayerContainer.Get(data.Position);
                p.Show();

                VLog.d(StringLoggingExtensions.Colored( this.GetType().Name, Colors.darkblue)+ ":::::SyncGameForegroundPlayer::::::::::::::::Player.RestorePlayer::::::" + data);
                p.RestorePlayer(data);

                if (p is MyPlayerController)
                {
                    p.Show();
                    p.ShowPlayerName();

                    p.ShowPlayerScore();


                }
                else
                {

                    p.ShowPlayerScore();
                }
            }
        }
    }
    /// <summary>
    /// Fills a seat from the actor's profile: bots read the room's "BotProperties" JSON, and humans
    /// read their own "profile" player property. A seat whose Photon player is not found gets the
    /// sit-here panel when the local actor is not yet among the active players, and the invite
    /// otherwise.
    /// </summary>
    void SetUserData(int PhotonID, PlayerController PlayerController)
    {
        Debug.Log(string.Format("SetUserData::::::::::::::::PhotonID{0}:::::PlayerController::::::::{1}", PhotonID, PlayerController));

        if (BotPhotonID.IsBot(PhotonID))
        {
            // Every bot seat reads the same room-level key, so all bots are filled with the same
            // profile data.
            string botProps = (string)PhotonNetwork.room.customProperties["BotProperties"];
            JsonFx.Json.JsonReader jsonObj = new JsonFx.Json.JsonReader();
            PlayerDataModel player = JsonUtility.FromJson<PlayerDataModel>(botProps);

            // When the JSON yields no model, the seat is left as it was.
            if (player != null)
            {
                PlayerController.Show();
                PlayerController.ShowPlayerScore();
                PlayerController.ShowPlayerName();
                PlayerController.ShowCardsPanel();
                PlayerController.IsBot = true;
                PlayerController.SetData(player);
                PlayerController.IsPlayer = true;
                PlayerController.HideInvite();
                PlayerController.HideSitHerePanel();
            }
        }
        else
        {
            PhotonPlayer gotPlayer = PhotonPlayer.Find(PhotonID);
            if (gotPlayer != null)
            {
                ExitGames.Client.Photon.Hashtable playerProperties = gotPlayer.customProperties;
                string json = (string)playerProperties["profile"];

                // An empty profile string only logs, and the seat keeps its reset state.
                if (!string.IsNullOrEmpty(json))
                {
                    PlayerDataModel player = JsonUtility.FromJson<PlayerDataModel>(json);

                    VLog.d(StringLoggingExtensions.Colored(this.GetType().Name,Colors.darkblue) +":::::Player Properties::::::::::::"+json);

                    PlayerController.Show();
                    PlayerController.ShowPlayerScore();
                    PlayerController.ShowPlayerName();
                    PlayerController.ShowCardsPanel();
                    PlayerController.SetData(player);
                    PlayerController.IsPlayer = true;
                    PlayerController.HideInvite();
                    PlayerController.HideSitHerePanel();
                }
                else
                {
                    Debug.Log(StringLoggingExtensions.Colored("Player not found!", Colors.red));
                }
            }
            else
            {
                int MyId = PhotonNetwork.player.ID;
                // The result depends on which records were registered as active before this call.
                var mySeat = PlayerContainer.GetActivePlayers().Where(r => (r.PhotonID == MyId) == true).FirstOrDefault();
                if (mySeat == null)
                    PlayerController.ShowSitHerePanel();
                else
                    PlayerController.ShowInvite();


            }
        }
    }
}
}
