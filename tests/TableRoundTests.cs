/*
 * Plays rounds at a quick-play table whose events come from the server's table scripts, on
 * TestGame's simulated clock. Each test joins through Join or EnterLobby, presses buttons as the
 * player, waits a set number of seconds and then checks what the client sent, the messages it
 * showed, the table state and the seat panels. In the inline scripts built with Script, each event
 * name maps to lists of replies, one list for each time that event is sent. The pause and resume
 * in the background test show this: the first USER_BACKGROUND gets the first list and the second
 * gets the next.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using Host;
using Xunit;
using static Tests.TableTests;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #7: at the table beyond one round, against the server stand-in's table scripts (stubs/server/table_*.json).</summary>
	public class TableRoundTests
	{
		/// <summary>Asha (with that many hammers) joins a quick-play table that plays the script: a shipped file's name or the script itself.</summary>
		static TeenPattiController Join(TestGame t, string script, string hammers = "10")
		{
			// An argument starting with { is taken as a whole table script and anything else as a
			// shipped script's name; hammers replaces the stub user data's Hammer of 10.
			LobbyTests.EnterLobby(t, ("table.json", script.StartsWith("{") ? script : Shipped(script)),
				("getuserdatanew.json", Stub("getuserdatanew.json", "\"Hammer\": \"10\"", "\"Hammer\": \"" + hammers + "\"")));
			// Quick play is pressed twice, as in every test here that reaches a table.
			t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
			t.Wait(1f);
			return (TeenPattiController)Game.Find("TeenPattiController");
		}

		[Fact]
		public void TheShowButtonAsksThePreviousPlayerForASideShowAndTheForcedAcceptPacksTheLoser()
		{
			using (var t = new TestGame())
			{
				var table = Join(t, "table_sideshow.json");
				t.Wait(20f);
				// After 20 s and seeing the cards, the show button reads Side Show, and pressing
				// it sends event 18 addressed to the bot's UserId 9001.
				t.Run("press MyPlayerController.SeeCardButton");
				Assert.Equal("Side Show", Text("TableController.ShowButtonText"));
				t.Run("press TableController.ShowButton");
				t.Wait(3f);
				Assert.True(Sent("event 18 SIDE_SHOW {\"UserId\":\"7\",\"Points\":\"200\",\"ChalStatus\":\"side_show\",\"HammerValue\":null,\"ToUserId\":\"9001\"}"));
				Assert.True(Shows("Bot Ravi accept the side show."));
				// The bot accepts. 2.5 s later its cards are face up at seat 5 and the accept
				// event has not gone out yet; 1.5 s after that it is sent and seat 5 is packed.
				t.Wait(2.5f);
				Assert.Equal(new[] { "0_12", "1_11", "3_7" }, Faces(table.PlayerController5));
				Assert.False(Sent("SIDE_SHOW_ACCEPT"));
				t.Wait(1.5f);
				Assert.True(Sent("event 19 SIDE_SHOW_ACCEPT {\"from\":0,\"to\":2}"));
				Assert.True(table.PlayerController5.CardPackObject.activeSelf);
				// With the other seat packed, the round ends within 8 s in the player's win by all
				// fold.
				t.Wait(8f);
				Assert.True(Shows("Asha has Won! [All Fold]"));
			}
		}

		[Fact]
		public void ASideShowAskedOfThePlayerIsRejectedOrLeftToTimeOut()
		{
			using (var t = new TestGame())
			{
				var table = Join(t, "table_sideshow_rejected.json");
				// After 12 s the player sees the cards and plays a chaal, and the script answers
				// with the bot's side-show request, which opens SideShowToView.
				t.Wait(12f);
				t.Run("press MyPlayerController.SeeCardButton", "press TableController.ChaalButton");
				t.Wait(6f);
				Assert.True(Shows("Bot Ravi has sent side show to Asha"));
				Assert.True(table.TableController.SideShowToView.activeSelf);
				t.Run("press TableController.SideShowReject");
				Assert.True(Sent("event 20 SIDE_SHOW_CANCEL {\"UserId\":\"7\",\"IsDeclineByUser\":true}"));
				Assert.False(table.TableController.SideShowToView.activeSelf);
				t.Wait(7f);
				// The next chaal brings a second request. Left alone, the view is still open 12 s
				// after the chaal with no cancel sent; by 13.5 s it has closed and event 20 has
				// gone with IsDeclineByUser false.
				t.Run("press TableController.ChaalButton");
				t.Wait(2.5f);
				Assert.True(table.TableController.SideShowToView.activeSelf);
				t.Wait(9.5f);
				Assert.False(Sent("\"IsDeclineByUser\":false"));
				t.Wait(1.5f);
				Assert.True(Sent("event 20 SIDE_SHOW_CANCEL {\"UserId\":\"7\",\"IsDeclineByUser\":false}"));
				Assert.False(table.TableController.SideShowToView.activeSelf);
			}
		}

		[Fact]
		public void TheHammerNeedsFifteenHammersAndTheServersResultShowsTheWinner()
		{
			using (var t = new TestGame())
			{
				// With the stub's 10 hammers the hammer button sends nothing, because a hammer
				// needs 15.
				Join(t, "table_hammer.json");
				t.Wait(20f);
				t.Run("press MyPlayerController.SeeCardButton", "press TableController.HammerViewButton");
				Assert.False(Sent("HAMMER_CHAAL"));

				// A second Join in the same game raises Hammer to 20. The hammer chaal goes with
				// HammerValue 15, and both the seat and the saved profile are left with 20 − 15 =
				// 5.
				var table = Join(t, "table_hammer.json", "20");
				t.Wait(20f);
				t.Run("press MyPlayerController.SeeCardButton", "press TableController.HammerViewButton");
				Assert.True(Sent("event 21 HAMMER_CHAAL {\"UserId\":\"7\",\"Points\":\"200\",\"ChalStatus\":\"hammer\",\"HammerValue\":\"15\""));
				Assert.Equal(new[] { 5L, 5L }, new[] { table.PlayerController0.Hammers, Convert.ToInt64(PlayerConfig.GetPlayerData().Hammer) });
				Assert.True(Shows("Asha used hammer on Bot Ravi."));
				// The server's result shows within 3 s and the hammer-result event is sent; a
				// second later seat 5 is packed.
				t.Wait(3f);
				Assert.True(Shows("Asha won the hammer."));
				Assert.True(Sent("event 22 HAMMER_RESULT {\"from\":0,\"to\":2}"));
				t.Wait(1f);
				Assert.True(table.PlayerController5.CardPackObject.activeSelf);
			}
		}

		[Fact]
		public void TheAutoShowChaalAndPackBoxesActAtTheStartOfThePlayersTurn()
		{
			using (var t = new TestGame())
			{
				// Each round's reply is the bot's turn, its blind chaal of 100 and then the
				// player's turn, so a box pressed before the turn waits for it.
				string botThenMe = Ev("TURN_EVENT", Turn(1001, 1), 0.5) + "," + Ev("BOT_CHAAL", "{\"Points\":\"100\",\"ChalStatus\":\"blind\",\"Position\":1}", 2) + "," + Ev("TURN_EVENT", Turn(1, 0), 3);
				var table = Join(t, Script("\"GAME_START\":[[" + botThenMe + "],[" + botThenMe + "]],\"CHAAL_EVENT\":[[" + botThenMe + "]]," +
					"\"SHOW_EVENT\":[[" + Ev("MAX_POT_WINNER_EVENT", "{\"Position\":0,\"WinResion\":\"Pair\"}", 1) + "]],\"GAME_COMPLETE\":[[" + Deal + "]]"));
				// Pressing Show before the turn checks the auto-show box instead of sending; the
				// show event goes out only when the turn comes, within 16 s.
				t.Run("press TableController.ShowButton");
				Assert.True(table.TableController.IsAutoShow());
				Assert.False(Sent("SHOW_EVENT"));
				t.Wait(16f);
				Assert.True(Sent("event 16 SHOW_EVENT"));
				// the next round: the chaal box, then (unchecking it) the pack box
				t.Wait(8f);
				t.Run("press TableController.ChaalButton");
				Assert.True(table.TableController.IsAutoChaal());
				Assert.False(Sent("CHAAL_EVENT"));
				t.Wait(6f);
				Assert.True(Sent("event 8 CHAAL_EVENT {\"UserId\":\"7\",\"Points\":\"100\",\"ChalStatus\":\"blind\""));
				t.Wait(2f);
				// Checking the pack box unchecks the chaal box. The pack goes out at the next
				// turn, 3 to 6 s later, and the single CHAAL_EVENT in the log shows the unchecked
				// box did not fire.
				t.Run("press TableController.PackButton");
				Assert.Equal(new[] { true, false }, new[] { table.TableController.IsAutoPack(), table.TableController.IsAutoChaal() });
				t.Wait(3f);
				Assert.False(Sent("USER_PACK_EVENT"));
				t.Wait(3f);
				Assert.True(Sent("event 12 USER_PACK_EVENT"));
				Assert.Single(ServerStandIn.GameServer.Received.Where(r => r.Contains("CHAAL_EVENT")));
			}
		}

		[Fact]
		public void ASecondTurnLeftToRunOutSendsThePlayerBackToTheLobby()
		{
			using (var t = new TestGame())
			{
				EnterLobby(t);
				t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
				// By 47 s one turn has run out: a Time Out message goes to the table and the
				// player stays. After 40 s more a second one has packed again, so two pack events
				// have been sent, the player is back in the lobby and the force-exit popup is
				// open.
				t.Wait(47f);
				Assert.True(Sent("RPC PlayerActionMessage(0, Time Out)"));
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				t.Wait(40f);
				Assert.Equal("choose_scene", Game.Scene);
				Assert.Equal(2, ServerStandIn.GameServer.Received.Count(r => r.Contains("USER_PACK_EVENT")));
				Assert.True(((ChooseGameSceneScript)Game.Find("ChooseGameSceneScript")).ForceExitPopup.activeSelf);
			}
		}

		[Fact]
		public void TheSeatButtonsSitAndStandAndALeavingOrKickedPlayerFreesTheSeat()
		{
			using (var t = new TestGame())
			{
				// This script seats the player only on request: seat 0 shows the sit-here panel
				// until it is pressed, which sends event 27 and, a second later, puts the player's
				// name on the seat.
				var table = Join(t, "table_seats.json");
				t.Wait(2f);
				Assert.True(Shows("Sit to Play Game..."));
				Assert.True(table.PlayerController0.SitherePanel.activeSelf);
				t.Run("press MyPlayerController.SitherePanel");
				Assert.True(Sent("event 27 SITHERE_EVENT {\"UserId\":\"7\",\"Position\":\"0\"}"));
				t.Wait(1f);
				Assert.Equal("Asha", Text("MyPlayerController.PlayerName"));
				Assert.False(table.PlayerController0.SitherePanel.activeSelf);
				// The bot leaving frees its seat, which shows the invite panel; standing up sends
				// event 26, frees seat 0 and shows the sit-here panel again.
				t.Wait(3f);
				Assert.True(Shows("Bot Ravi Left the Game!"));
				Assert.True(table.PlayerController5.Game_InvitePanel.activeSelf);
				t.Run("press TeenPattiController.StandUpButton");
				Assert.True(Sent("event 26 STANDUP_EVENT {\"UserId\":\"7\",\"Position\":\"0\"}"));
				t.Wait(1f);
				Assert.True(Shows("Asha Left the Game!"));
				Assert.True(table.PlayerController0.SitherePanel.activeSelf);

				// With the kick script the bot leaves within 5 s, and 3 s later the player is back
				// in the lobby and out of the Photon room.
				table = Join(t, "table_kick.json");
				t.Wait(5f);
				Assert.True(Shows("Bot Ravi Left the Game!"));
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				t.Wait(3f);
				Assert.Equal("choose_scene", Game.Scene);
				Assert.False(PhotonNetwork.inRoom);
			}
		}

		[Fact]
		public void TheSeatListsEmptyTogetherAndAnEmptyTableHasNoOccupantOrNextChaal()
		{
			using (new TestGame())
			{
				// Seven inactive seat panels built directly, so PlayerContainer is tested without
				// a table scene.
				var panels = Enumerable.Range(0, 7).Select(i => { var o = new UnityEngine.GameObject("seat" + i); o.SetActive(false); return o.AddComponent<PlayerController>(); }).ToList();
				var seats = new PlayerContainer(panels);
				seats.SetOffset(0);
				Assert.False(seats.IsOccupant(panels[6]));
				// The search runs on another task with a one-second limit, so a search that never
				// ended would fail the test rather than hang it; on an empty table it returns -1.
				var next = System.Threading.Tasks.Task.Run(() => seats.FindNextChaalFromDealer(3));
				Assert.True(next.Wait(1000));
				Assert.Equal(-1, next.Result);
				seats.AddActivePlayer(1, 1001);
				Assert.True(seats.IsOccupant(panels[6]));   // global seat 1 is local seat 6
				// After SetOffset(1), global seat 1 maps to local seat 0, and adding the same
				// actor again leaves panels[0] as the only player, so the seat 6 entry from the
				// earlier offset is gone.
				seats.SetOffset(1);
				seats.AddActivePlayer(1, 1001);
				Assert.Equal(new[] { panels[0] }, seats.GetAllPlayers());
			}
		}

		[Fact]
		public void SwitchTableJoinsTheOtherRememberedTableOrSaysNoneIsFound()
		{
			using (var t = new TestGame())
			{
				// With no switch-table record saved, switching only shows No Table Found!.
				Join(t, "table.json");
				t.Run("press TeenPattiSceneScript.MenuButton", "press MenuPopup.SwitchTableButton");
				Assert.True(Shows("No Table Found!"));
				t.Wait(3f);
				Assert.Equal("quickplay_table", PhotonNetwork.room.lobby.Name);   // rejoined as at the start, not from an empty record

				// One remembered table, saved as a JSON array before joining. Switching leaves the
				// current room at once, shows the search message and within 3 s joins that table's
				// room and lobby, with its boot amount as a room property.
				PlayerConfig.SaveSwitchTableData("[{\"TableId\":\"12\",\"GameType\":2,\"RoomName\":\"Table 12\",\"LobbyName\":\"renradex_table\",\"BootAmount\":\"500\",\"MaxBlind\":\"4\",\"MaxChaal\":\"8000\",\"MaxPot\":\"64000\"}]");
				Join(t, "table.json");
				string room = PhotonNetwork.room.name;
				t.Run("press TeenPattiSceneScript.MenuButton", "press MenuPopup.SwitchTableButton");
				Assert.False(PhotonNetwork.inRoom);
				Assert.True(Shows("Searching table..."));
				t.Wait(3f);
				Assert.Equal(new[] { "Table 12", "renradex_table", "500" }, new[] { PhotonNetwork.room.name, PhotonNetwork.room.lobby.Name, (string)PhotonNetwork.room.customProperties["BootAmount"] });
				// The room name was captured before the switch, so the log shows that the earlier
				// room was left.
				Assert.True(t.Log.Contains("room '" + room + "' left"));
				Assert.Equal("Table 12", Text("TableController.TableName"));
			}
		}

		[Fact]
		public void BackgroundSendsTheStatusAndTheForegroundRecordBringsTheTableBack()
		{
			using (var t = new TestGame())
			{
				// The foreground record holds the pot plus each seat's score and hammers, with the
				// player at position 0 and the bot at position 1.
				string record = "{\"CurrentPotValue\":\"700\",\"UserData\":[" +
					"{\"ActorNr\":1,\"Position\":0,\"Score\":49500,\"Hammer\":\"10\",\"ActorDetail\":{\"ActorNr\":1,\"UserId\":\"7\",\"PlayerState\":\"Active\",\"PlayerType\":\"P\",\"IsCardSeen\":true,\"IsPlayer\":true}}," +
					"{\"ActorNr\":1001,\"Position\":1,\"Score\":44800,\"Hammer\":\"5\",\"ActorDetail\":{\"ActorNr\":1001,\"PlayerState\":\"Active\",\"PlayerType\":\"D\",\"IsBot\":true,\"IsPlayer\":true}}]}";
				// GAME_START gives the player the turn. The first USER_BACKGROUND reply is the
				// bot's turn, and the second is the record followed by the player's turn again.
				var table = Join(t, Script("\"GAME_START\":[[" + Ev("TURN_EVENT", Turn(1, 0), 0.5) + "]],\"USER_BACKGROUND\":[[" + Ev("TURN_EVENT", Turn(1001, 1), 0.5) + "],[" +
					Ev("FOREGROUND_PLAYER", record, 0.5) + "," + Ev("TURN_EVENT_AFTER_FOREGROUND", Turn(1, 0), 0.5) + "]]"));
				t.Wait(13f);
				Assert.IsType<MyTurn>(table.CurrentState);
				// Pause sends event 29 with PlayerStatus true, and two seconds later the state is
				// still MyTurn.
				t.Run("pause");
				Assert.True(Sent("event 29 USER_BACKGROUND {\"PlayerStatus\":true}"));
				t.Wait(2f);
				Assert.IsType<MyTurn>(table.CurrentState);
				// Resume sends PlayerStatus false. The record puts the table into
				// GuestPlayerJoinState and shows its figures formatted (49500 as 49,500); the turn
				// after it brings back MyTurn with the chaal button ready.
				t.Run("resume");
				Assert.True(Sent("event 29 USER_BACKGROUND {\"PlayerStatus\":false}"));
				t.Wait(0.7f);
				Assert.IsType<GuestPlayerJoinState>(table.CurrentState);
				Assert.Equal(new[] { "700", "49,500", "44,800" }, new[] { Text("TableController.TableChips"), Text("MyPlayerController.PlayerScore"), Text("PlayerController.PlayerScore") });
				t.Wait(1f);
				Assert.IsType<MyTurn>(table.CurrentState);
				Assert.Equal("Chaal", Text("TableController.ChaalButtonText"));
			}
		}

		[Fact]
		public void AtAHukumTableTheForegroundRecordShowsItsHukumCardThoughTheFirstSeatHoldsNone()
		{
			using (var t = new TestGame())
			{
				// Only the bot's entry carries a nonzero HukumCard, and the player's entry comes
				// first.
				string record = "{\"CurrentPotValue\":\"300\",\"UserData\":[" +
					"{\"ActorNr\":1,\"Position\":0,\"HukumCard\":0,\"ActorDetail\":{\"ActorNr\":1,\"UserId\":\"7\",\"PlayerState\":\"Active\",\"PlayerType\":\"P\",\"IsPlayer\":true}}," +
					"{\"ActorNr\":1001,\"Position\":1,\"HukumCard\":7,\"ActorDetail\":{\"ActorNr\":1001,\"PlayerState\":\"Active\",\"PlayerType\":\"D\",\"IsBot\":true,\"IsPlayer\":true}}]}";
				LobbyTests.EnterLobby(t, ("table.json", Script("\"GAME_START\":[[" + Ev("TURN_EVENT", Turn(1, 0), 0.5) + "]],\"USER_BACKGROUND\":[[],[" + Ev("FOREGROUND_PLAYER", record, 0.5) + "]]")));
				// The hukum variation is chosen from the play-variation menu instead of quick
				// play.
				t.Run("press ChooseGameSceneScript.PlayVariationButton", "press ChooseGameSceneScript.PlayHukum");
				t.Wait(13f);
				var hukum = ((TableController)Game.Find("TableController")).HukumCard;
				// Before backgrounding the sprite is c3_0. After pause and resume, the record sets
				// it to c3_7 from the bot's entry, even though the player's entry with 0 comes
				// first.
				Assert.Equal("c3_0", hukum.sprite.name);
				t.Run("pause", "resume");
				t.Wait(1f);
				Assert.Equal("c3_7", hukum.sprite.name);
			}
		}

		[Fact]
		public void JoiningARoundInProgressShowsTheServersRecordThenSeatsThePlayerNextRound()
		{
			using (var t = new TestGame())
			{
				// Joining mid-round puts the table in GuestPlayerJoinState with the server's
				// record: a pot of 900, 44,600 at seat 6 and seat 5 packed. The guest wait message
				// shows and there is no chaal button.
				var table = Join(t, "table_guest.json");
				t.Wait(2f);
				Assert.IsType<GuestPlayerJoinState>(table.CurrentState);
				Assert.Equal(new[] { "900", "Asha", "44,600" }, new[] { Text("TableController.TableChips"), Text("MyPlayerController.PlayerName"), table.PlayerController6.PlayerScore.text });
				Assert.True(table.TableController.NextGameWaitMessageGuest.activeSelf);
				Assert.True(table.PlayerController5.CardPackObject.activeSelf);
				Assert.False(table.TableController.ChaalButton.gameObject.activeSelf);
				// Within 18 s the round completes, GAME_COMPLETE is sent and the next round gives
				// the player a turn.
				t.Wait(18f);
				Assert.True(Sent("event 23 GAME_COMPLETE"));
				Assert.IsType<MyTurn>(table.CurrentState);
			}
		}

		[Fact]
		public void TooFewChipsForTheBootWhenTheGameStartsSendsThePlayerBackToTheLobby()
		{
			using (var t = new TestGame())
			{
				// The game starts, event 37 with the two users' coin counts follows half a second
				// later, and the game starts again; within 12 s the player is back in the lobby,
				// out of the room.
				Join(t, Script("\"GAME_START\":[[{\"rpc\":\"StartTeenPattiRpc\"}," + Ev("37", "{\"FromUserId\":\"9001\",\"ToUserId\":\"7\",\"FromUserCoin\":\"150\",\"ToUserCoin\":\"45000\"}", 0.5) +
					",{\"rpc\":\"StartTeenPattiRpc\",\"delay\":0.5}]]"));
				t.Wait(12f);
				Assert.Equal("choose_scene", Game.Scene);
				// LeaveRoom appears in the log after event 37, so leaving follows that event.
				Assert.True(t.Log.IndexOf("LeaveRoom") > t.Log.IndexOf("event 37"));
				Assert.False(PhotonNetwork.inRoom);
			}
		}
	}
}
