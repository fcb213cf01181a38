using System.Linq;
using AssemblyCSharp;
using Host;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #4: a table joined from the lobby plays a round against the server stand-in's table script.</summary>
	public class TableTests
	{
		/// <summary>
		/// Reads the sprite name of each of the three cards, or null where a card has no sprite. A
		/// card sent as cardType 3, cardNumber 13 later shows as "3_13".
		/// </summary>
		internal static string[] Faces(PlayerController seat) => new[] { seat.Card1, seat.Card2, seat.Card3 }.Select(c => c.sprite == null ? null : c.sprite.name).ToArray();

		/// <summary>
		/// The data is pasted in raw, so it must already be valid JSON. The delay uses the
		/// invariant culture so that 0.5 is written with a dot under every locale.
		/// </summary>
		internal static string Ev(string code, string data, double delay = 0) =>
			"{\"code\":\"" + code + "\",\"data\":" + data + ",\"delay\":" + delay.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}";

		/// <summary>
		/// UserId is the actor number as text. A bot seat gets a null DbUserId, while a player seat
		/// gets a fixed id.
		/// </summary>
		static string Seat(int actor, int position, bool bot, string type) =>
			"{\"ActorNr\":" + actor + ",\"UserId\":\"" + actor + "\",\"DbUserId\":" + (bot ? "null" : "\"me\"") + ",\"PlayerType\":\"" + type +
			"\",\"IsBot\":" + (bot ? "true" : "false") + ",\"Position\":" + position + ",\"IsPlayer\":true}";

		/// <summary>
		/// Tells the client whose turn it is, by actor number and seat position.
		/// </summary>
		internal static string Turn(int actor, int position) => "{\"ActorNr\":" + actor + ",\"Position\":" + position + ",\"Time\":0,\"ChalValue\":\"\",\"LastChalStatus\":\"\",\"IsPlayer\":true}";

		/// <summary>
		/// The same card list fills both Cards and FinalCards.
		/// </summary>
		static string Cards(int actor, int position, string cards) =>
			"{\"ActorNr\":" + actor + ",\"Possition\":" + position + ",\"Cards\":" + cards + ",\"FinalCards\":" + cards + ",\"HukumCard\":0}";

		/// <summary>The player (seat 0) against one bot (seat 1, the dealer); the table's rules come from the room the client made.</summary>
		internal static string Script(string on) =>
			"{\"room\":{\"BotProperties\":{\"UserID\":\"9001\",\"UserName\":\"Bot Ravi\",\"Score\":\"45000\",\"Level\":\"3\",\"Hammer\":\"5\"}}," +
			"\"join\":[" + Ev("TABLE_RULES", "{\"BootAmt\":\"{BootAmount|100}\",\"MaxBlind\":\"4\",\"MaxChaal\":\"{BootAmount*4|400}\",\"MaxPot\":\"{MaxPot|10000}\",\"DealerPhotoURL\":\"\"}", 0.5) +
			"," + Deal + "]," +
			"\"on\":{" + on + "}}";

		/// <summary>Seats, deal and pot of one round.</summary>
		internal static readonly string Deal = string.Join(",",
				Ev("NORMAL_PLAYER_START", "[" + Seat(1, 0, false, "P") + "," + Seat(1001, 1, true, "D") + "]", 1),
				Ev("GAME_CARDS", "[" + Cards(1, 0, "[{\"cardType\":3,\"cardNumber\":13},{\"cardType\":2,\"cardNumber\":13},{\"cardType\":0,\"cardNumber\":5}]") + "," +
					Cards(1001, 1, "[{\"cardType\":1,\"cardNumber\":14},{\"cardType\":0,\"cardNumber\":9},{\"cardType\":2,\"cardNumber\":4}]") + "]", 1),
				Ev("UPDATE_POT_VALUE", "{\"Chaal\":\"100\",\"PotValue\":\"200\"}", 0.2));

		/// <summary>
		/// Replaces the balance text in the shipped user-data reply, so the shipped file must
		/// contain exactly "\"Points\": \"50000\"". The CHAAL_EVENT replies raise the pot from 200
		/// to 600 for the player's 400, then to 1000 after the bot's 400. GAME_COMPLETE replays the
		/// deal to start the next round.
		/// </summary>
		internal static void EnterLobby(TestGame t, string points = "50000")
		{
			LobbyTests.EnterLobby(t, ("getuserdatanew.json", Stub("getuserdatanew.json", "\"Points\": \"50000\"", "\"Points\": \"" + points + "\"")),
				("table.json", Script(
					"\"GAME_START\":[[" + Ev("TURN_EVENT", Turn(1, 0), 0.5) + "],[" + Ev("TURN_EVENT", Turn(1, 0), 0.5) + "]]," +
					"\"CHAAL_EVENT\":[[" + string.Join(",", Ev("UPDATE_POT_VALUE", "{\"Chaal\":\"400\",\"PotValue\":\"600\"}"), Ev("TURN_EVENT", Turn(1001, 1), 0.5),
						Ev("BOT_CHAAL", "{\"Points\":\"400\",\"ChalStatus\":\"seen\",\"Position\":1}", 2), Ev("UPDATE_POT_VALUE", "{\"Chaal\":\"400\",\"PotValue\":\"1000\"}", 0.2),
						Ev("TURN_EVENT", Turn(1, 0), 3)) + "]]," +
					"\"SHOW_EVENT\":[[" + Ev("MAX_POT_WINNER_EVENT", "{\"Position\":0,\"WinResion\":\"Pair\",\"WinType\":5,\"TotalIndex\":0,\"HighCardNumber\":13,\"MidCardNumber\":5}", 1) + "]]," +
					"\"USER_PACK_EVENT\":[[" + Ev("PACK_EVENT", Turn(1, 0), 0.5) + "]]," +
					"\"PACK_TURN_EVENT\":[[" + Ev("PACK_WINNER_EVENT", "{\"Position\":1,\"WinResion\":\"All Fold\"}", 0.5) + "]]," +
					"\"GAME_COMPLETE\":[[" + Deal + "]]")));
		}

		[Fact]
		public void QuickPlayJoinsATableAndPlaysARoundAgainstTheServersBot()
		{
			using (var t = new TestGame())
			{
				EnterLobby(t);
				t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
				t.Wait(3f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				t.Wait(10f);
				// The random join fails, so the client ends up in a room of the quickplay_table
				// lobby instead.
				Assert.Contains("OnPhotonRandomJoinFailed", t.Log);
				Assert.Equal("quickplay_table", PhotonNetwork.room.lobby.Name);
				// These values match the script's fallbacks of 100, 4 and 400 because the room
				// carries no other values.
				Assert.Equal(new[] { "QuickPlay", "100", "4", "400" }, new[] { Text("TableController.TableName"), Text("TableController.BootAmountText"), Text("TableController.MaxBlindText"), Text("TableController.MaxChaalText") });
				Assert.Equal(new[] { "Asha", "Bot Ravi" }, new[] { Text("MyPlayerController.PlayerName"), Text("PlayerController.PlayerName") });
				Assert.Equal("200", Text("TableController.TableChips"));
				var table = (TeenPattiController)Game.Find("TeenPattiController"); // global seat 1 is local seat 6
				// Both occupied seats show their third card, while the panel of the empty local
				// seat 1 stays hidden.
				Assert.Equal(new[] { true, true, false }, new[] { table.PlayerController0.Card3.gameObject.activeSelf, table.PlayerController6.Card3.gameObject.activeSelf, table.PlayerController1.CardsPanel.activeSelf });
				// Unseen cards play blind at the 100 boot.
				Assert.Equal(new[] { "Blind", "100" }, new[] { Text("TableController.ChaalButtonText"), Text("TableController.ChaalAmountText") });
				// Two presses reach only 200, and one minus press returns to 100.
				t.Run("press TableController.PlusAmountButton", "press TableController.PlusAmountButton");
				Assert.Equal("200", Text("TableController.ChaalAmountText"));
				t.Run("press TableController.MinusAmountButton");
				Assert.Equal("100", Text("TableController.ChaalAmountText"));
				t.Run("press MyPlayerController.SeeCardButton");
				// Seeing the cards switches to chaal, which starts at double the blind (200). Two
				// plus presses then reach 400.
				Assert.Equal(new[] { "Chaal", "200" }, new[] { Text("TableController.ChaalButtonText"), Text("TableController.ChaalAmountText") });
				t.Run("press TableController.PlusAmountButton", "press TableController.PlusAmountButton");
				Assert.Equal("400", Text("TableController.ChaalAmountText"));
				t.Run("press TableController.ChaalButton");
				t.Wait(8f);
				Assert.True(Sent("event 8 CHAAL_EVENT {\"UserId\":\"7\",\"Points\":\"400\",\"ChalStatus\":\"seen\""));
				Assert.Equal("1,000", Text("TableController.TableChips"));
				// The bot started at 45000 and paid the 100 boot and a 400 chaal, leaving 44,500.
				Assert.Equal("44,500", Text("PlayerController.PlayerScore"));
				Assert.Equal(new[] { "3_13", "2_13", "0_5" }, Faces(table.PlayerController0));
				t.Run("press TableController.ShowButton");
				// Read before waiting, so it shows the balance after the show is paid and before
				// the win arrives.
				string afterShow = Text("MyPlayerController.PlayerScore");
				t.Wait(4f);
				Assert.True(Sent("event 16 SHOW_EVENT"));
				Assert.True(Shows("Asha has Won! [Pair]"));
				Assert.Equal(new[] { "1_14", "0_9", "2_4" }, Faces(table.PlayerController6));
				Assert.Equal(new[] { "49,100", "49,700" }, new[] { afterShow, Text("MyPlayerController.PlayerScore") });
				t.Wait(5f);
				Assert.True(Sent("event 23 GAME_COMPLETE"));
				// the server's next round: the player packs and the bot takes the pot
				t.Wait(4f);
				// The new round's cards are unseen, so the button is back to Blind.
				Assert.Equal("Blind", Text("TableController.ChaalButtonText"));
				t.Run("press TableController.PackButton");
				t.Wait(3f);
				Assert.True(Sent("event 12 USER_PACK_EVENT"));
				Assert.True(Shows("Bot Ravi has Won! [All Fold]"));
			}
		}

		[Fact]
		public void QuickPlayWithTooFewChipsAsksToBuyChipsInsteadOfJoining()
		{
			using (var t = new TestGame())
			{
				// A balance of 150 is too low for quick play, so no room is joined.
				EnterLobby(t, "150");
				t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
				t.Wait(2f);
				Assert.True(Shows("You don't have enough chips to play game. Please buy some chips"));
				Assert.Equal("choose_scene", Game.Scene);
				Assert.False(PhotonNetwork.inRoom);
			}
		}

		[Fact]
		public void NoLimitAndVariationButtonsCheckTheirChipsThenJoinTheirOwnTable()
		{
			using (var t = new TestGame())
			{
				EnterLobby(t, "20000");
				// 20000 chips are refused at the 50000 table but accepted at the 5000 table.
				t.Run("press ChooseGameSceneScript.NoLimittable50000", "press ChooseGameSceneScript.NoLimittable50000");
				t.Wait(2f);
				Assert.True(Shows("You don't have enough chips to play game. Please buy some chips"));
				Assert.Equal("choose_scene", Game.Scene);
				t.Run("press ChooseGameSceneScript.NoLimittable5000");
				t.Wait(5f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				// The boot and max chaal are read back from the created room's custom properties.
				Assert.Equal(new[] { "no_limit_table", "5000", "640000" }, new[] { PhotonNetwork.room.lobby.Name, (string)PhotonNetwork.room.customProperties["BootAmount"], (string)PhotonNetwork.room.customProperties["MaxChaal"] });
				Assert.Equal(new[] { "N-5000", "5,000", "Bot Ravi" }, new[] { Text("TableController.TableName"), Text("TableController.BootAmountText"), Text("PlayerController.PlayerName") });

				// a variation (the Hukum button used to load the table without joining one)
				t.Start();
				// Gives the restarted game time to reach the lobby before the variation buttons
				// are pressed.
				t.Wait(5f);
				t.Run("press ChooseGameSceneScript.PlayVariationButton", "press ChooseGameSceneScript.PlayHukum");
				t.Wait(5f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				Assert.Equal("hukum_table11", PhotonNetwork.room.lobby.Name);
				Assert.Equal(new[] { "Asha", "Bot Ravi" }, new[] { Text("MyPlayerController.PlayerName"), Text("PlayerController.PlayerName") });
			}
		}

		[Fact]
		public void MenuExitLeavesTheRoomAndReturnsToTheLobby()
		{
			using (var t = new TestGame())
			{
				EnterLobby(t);
				t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
				t.Wait(5f);
				Assert.True(PhotonNetwork.inRoom);
				// Opening the menu and pressing exit leaves the room at once, before any time
				// passes.
				t.Run("press TeenPattiSceneScript.MenuButton", "press MenuPopup.ExitLobbyButton");
				Assert.False(PhotonNetwork.inRoom);
				t.Wait(3f);
				Assert.Equal("choose_scene", Game.Scene);
				// The lobby shows the balance from the stubbed user data.
				Assert.Equal("50,000", Text("ChooseGameSceneScript.UserCoin"));
			}
		}
	}
}
