/*
 * Drives the lobby's private-table flows through TestGame and checks three things: what reached
 * the game server, the Photon room that was joined, and the table texts shown afterwards. Each
 * test enters the lobby through LobbyTests.EnterLobby, sometimes with a replaced server reply
 * file. It then runs UI commands given as strings, advances play time with Wait, and asserts.
 * CreateAtOnce is shared by two tests and leaves the player seated at the created table. Room and
 * the asserts on the room's name and lobby need PhotonNetwork.room, so they are only used after a
 * join.
 */
using System.Linq;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using Host;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #8: private tables (create, create with options, join by code, share the code) and the RenraDex table list.</summary>
	public class PrivateTableTests
	{
		/// <summary>
		/// Reads one custom property of the current room as a string. It throws if there is no room
		/// or the value is not a string, so call it only after the game scene has loaded.
		/// </summary>
		static string Room(string property) => (string)PhotonNetwork.room.customProperties[property];

		/// <summary>Starts with a saved profile (50,000 chips from the server's poll), so the splash goes straight to the lobby.</summary>

		/// <summary>The lobby's Create button: the server's createtable reply names the table, which is joined before the game scene loads.</summary>
		static void CreateAtOnce(TestGame t)
		{
			// The default server replies are used here, so createtable answers with code 482913.
			LobbyTests.EnterLobby(t);
			t.Run("press ChooseGameSceneScript.PrivateTableButton", "press PrivateTablePopupScript.CreateButton");
			// After three seconds the join must already have loaded the game scene. The further
			// eight seconds let the table's first events fill its texts.
			t.Wait(3f);
			Assert.Equal("TeenPattiGamePlay", Game.Scene);
			t.Wait(8f);
		}

		[Fact]
		public void CreatingAPrivateTableAtOnceJoinsTheServersTableOnceAndShowsItsCode()
		{
			using (var t = new TestGame())
			{
				CreateAtOnce(t);
				Assert.True(Sent("WebRpc createtable {\"UserId\":\"7\"}"));
				// The room name is the user id, an underscore and the code from the reply: 7 and
				// 482913 give 7_482913.
				Assert.Equal(new[] { "private_table", "7_482913" }, new[] { PhotonNetwork.room.lobby.Name, PhotonNetwork.room.name });
				// Exactly one JoinOrCreateRoom is logged. A second join, or a fall back to a
				// random room, would mean the reply was handled twice or ignored.
				Assert.Single(Regex.Matches(t.Log, "JoinOrCreateRoom"));
				Assert.DoesNotContain("JoinRandomRoom", t.Log);
				// the table's first events came while the game scene was loading
				Assert.Equal(new[] { "Private Table", "482913", "100" }, new[] { Text("TableController.TableName"), Text("TableController.InviteNumberText"), Text("TableController.BootAmountText") });
				// The bot's name shows that the table's player events were applied, although they
				// arrived before the scene finished loading.
				Assert.Equal("Bot Ravi", Text("PlayerController.PlayerName"));
			}
		}

		[Fact]
		public void SharingFromThePrivateTableSharesItsCode()
		{
			using (var t = new TestGame())
			{
				CreateAtOnce(t);
				t.Run("press TableController.InviteButton");
				// The share text ends with the same code that the table shows.
				Assert.Contains("NativeShare: would share a screenshot with text: Waiting for you to join my table on Latest TeenPatti, The Best Teen Patti Game.Use my Code 482913", t.Log);
			}
		}

		[Fact]
		public void CreatingAPrivateTableWithOptionsChecksTheBootThenMakesTheRoomWithTheChosenLimits()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t);
				// Slider position 16 asks for a boot far above the profile's 50,000 chips, so the
				// create is refused.
				t.Run("press ChooseGameSceneScript.PrivateTableButton", "slide SliderHandler.SliderBar 16", "press CreatePrivateTable.ButtonCreateTable");
				// The asserted values fit boot = 2^(slider+2), max chaal = boot × 128 and pot =
				// boot × 2048. At 16 the boot is 262,144, which gives 33,554,432 (3.3 Cr) and
				// 536,870,912 (53.6 Cr).
				Assert.Equal(new[] { "262,144/3.3 Cr", "53.6 Cr" }, new[] { Text("SliderHandler.TextInitialBootBetValue"), Text("SliderHandler.TextPotValue") });
				Assert.True(Shows("You don't have enough chips to play game. Please buy some chips"));
				t.Wait(1f);
				// A refused boot must not reach the room join at all.
				Assert.False(PhotonNetwork.inRoom);

				// At slider 3 the boot is 2^5 = 32, which gives the max chaal 4096 and the pot
				// 65536 asserted below.
				t.Run("slide SliderHandler.SliderBar 3", "press CreatePrivateTable.ButtonFast", "press CreatePrivateTable.ButtonHukum",
					"press CreatePrivateTable.ButtonIsBlindYes", "press CreatePrivateTable.ButtonPotYes", "press CreatePrivateTable.ButtonCreateTable");
				t.Wait(3f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				// With options the room name is the user id followed by 18 digits, not a code from
				// a server reply.
				Assert.Matches("^7_[0-9]{18}$", PhotonNetwork.room.name);
				Assert.Equal(new[] { "private_table", "32", "4096", "65536", "hukum_table11", "FAST" },
					new[] { PhotonNetwork.room.lobby.Name, Room("BootAmount"), Room("MaxChaal"), Room("MaxPot"), Room("TableType"), Room("GameSpeed") });
				t.Wait(8f);
				// Substring(2) drops the leading "7_", so the invite number is the rest of the
				// room name.
				Assert.Equal(new[] { "32", "4,096", PhotonNetwork.room.name.Substring(2) },
					new[] { Text("TableController.BootAmountText"), Text("TableController.MaxChaalText"), Text("TableController.InviteNumberText") });
			}
		}

		[Fact]
		public void JoiningByCodeIgnoresAnEmptyCodeReportsABadOneAndJoinsTheTableOfAGoodOne()
		{
			using (var t = new TestGame())
			{
				// The overriding jointable reply says the table does not exist.
				LobbyTests.EnterLobby(t, ("jointable.json", "{ \"Exists\": \"false\", \"TableNo\": \"{TableNo}\", \"TableName\": \"\" }"));
				t.Run("press ChooseGameSceneScript.PrivateTableButton", "press PrivateTablePopupScript.EnterButton");
				// Pressing Enter with no code typed must send nothing to the server.
				Assert.False(Sent("WebRpc jointable"));
				t.Run("type PrivateTablePopupScript.EnterCodeText 999", "press PrivateTablePopupScript.EnterButton");
				t.Wait(1f);
				Assert.True(Sent("WebRpc jointable {\"UserId\":\"7\",\"TableNo\":\"999\"}"));
				Assert.Equal("Entered code is not valid", Text("PrivateTablePopupScript.MessageText"));
				Assert.False(PhotonNetwork.inRoom);

				// Switching to the shipped jointable reply makes the next lookup succeed, and it
				// names the table 1002_555111.
				t.Server(("jointable.json", Shipped("jointable.json")));
				t.Run("type PrivateTablePopupScript.EnterCodeText 555111", "press PrivateTablePopupScript.EnterButton");
				t.Wait(3f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				Assert.Equal(new[] { "private_table", "1002_555111" }, new[] { PhotonNetwork.room.lobby.Name, PhotonNetwork.room.name });
				t.Wait(8f);
				Assert.Equal("555111", Text("TableController.InviteNumberText"));
			}
		}

		[Fact]
		public void TheRenraDexListFollowsItsFiltersAndARowJoinsThatTable()
		{
			using (var t = new TestGame())
			{
				// The table file is swapped for the private-table variant, which supplies the
				// hukum table's events used further down.
				LobbyTests.EnterLobby(t, ("table.json", Shipped("table_private.json")));
				t.Run("press ChooseGameSceneScript.RenraDexTable");
				t.Wait(1f);
				// Before any filter is chosen, the list shows the normal, junior, normal tables.
				Assert.Equal(new[] { "normal-junior-normal-1", "normal-junior-normal-2" }, Texts("SetTableData.TableName"));
				t.Run("press RenraDexTableScript.HukumTableBtn", "press RenraDexTableScript.AmatureBtn", "press RenraDexTableScript.BlindBtn", "press RenraDexTableScript.Refresh");
				t.Wait(1f);
				// Exactly two requests carry all three filters. Presses made before the last
				// filter was set cannot match this text, and Refresh repeats the request.
				Assert.Equal(2, ServerStandIn.GameServer.Received.Count(r => r == "WebRpc getplayontable {\"Game\":\"hukum\",\"UserLevel\":\"amateure\",\"ChalType\":\"blind\"}"));
				Assert.Equal(new[] { "hukum-amateure-blind-1", "hukum-amateure-blind-2" }, Texts("SetTableData.TableName"));
				// Boot amounts, then max pots, then seats taken out of seven, for the two rows in
				// list order.
				Assert.Equal(new[] { "100", "500", "102400", "512000", "3 / 7", "5 / 7" }, Texts("SetTableData.BootAmt").Concat(Texts("SetTableData.MaxPot")).Concat(Texts("SetTableData.AvailPlayer")));

				// Index 1 is the second row, hukum-amateure-blind-2, so its boot of 500 and pot of
				// 512000 become room properties.
				t.Run("press SetTableData[1].Button");
				t.Wait(3f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				Assert.Equal(new[] { "hukum_table11", "hukum-amateure-blind-2", "500", "512000" }, new[] { PhotonNetwork.room.lobby.Name, PhotonNetwork.room.name, Room("BootAmount"), Room("MaxPot") });
				t.Wait(8f);
				Assert.Equal(new[] { "hukum-amateure-blind-2", "500", "Bot Meera", "1,000" },
					new[] { Text("TableController.TableName"), Text("TableController.BootAmountText"), Text("PlayerController.PlayerName"), Text("TableController.TableChips") });
				var hukum = ((TableController)Game.Find("TableController")).HukumCard;
				// At a hukum table the hukum card is shown, here with sprite c3_9.
				Assert.Equal(new object[] { true, "c3_9" }, new object[] { hukum.gameObject.activeSelf, hukum.sprite.name });
			}
		}

		[Fact]
		public void FourRenraDexTablesTakeTwoRowsOfTheList()
		{
			using (var t = new TestGame())
			{
				// Takes the third line of the shipped list, which holds one table entry, and
				// removes its trailing comma so it can be repeated.
				string row = Shipped("getplayontable.json").Split('\n')[2].Trim().TrimEnd(',');
				LobbyTests.EnterLobby(t, ("getplayontable.json", "{ \"RenraDexTable\": [ " + string.Join(", ", Enumerable.Repeat(row, 4)) + " ] }"));
				t.Run("press ChooseGameSceneScript.RenraDexTable");
				t.Wait(1f);
				Assert.Equal(4, Texts("SetTableData.TableName").Length);
				// Four entries fill two rows, so the content height is expected to be 80 × 2 + 10
				// = 170.
				Assert.Equal(80 * 2 + 10, ((GetRenraDexTableList)Game.Find("GetRenraDexTableList")).Content.GetComponent<UnityEngine.RectTransform>().sizeDelta.y);
			}
		}

		[Fact]
		public void AtAHukumTableThePlayersSeenHukumCardIsMarkedAsItselfNotAsTheCardItStandsFor()
		{
			using (var t = new TestGame())
			{
				// the player's hukum card (3_9) stands for a 1_9 in the final cards
				LobbyTests.EnterLobby(t, ("table.json", Stub("table_private.json", "\"FinalCards\": [{\"cardType\": 3", "\"FinalCards\": [{\"cardType\": 1")));
				t.Run("press ChooseGameSceneScript.RenraDexTable");
				t.Wait(1f);
				t.Run("press RenraDexTableScript.HukumTableBtn", "press RenraDexTableScript.Refresh");
				t.Wait(1f);
				t.Run("press SetTableData[1].Button");
				// The longer wait lets the deal reach the point where the player's cards can be
				// seen.
				t.Wait(14f);
				t.Run("press MyPlayerController.SeeCardButton");
				t.Wait(2f);
				// The first face keeps the hukum sprite c3_9, not the 1_9 it is counted as among
				// the final cards.
				Assert.Equal(new[] { "c3_9", "2_9", "0_5" }, TableTests.Faces(((TeenPattiController)Game.Find("TeenPattiController")).PlayerController0));
			}
		}
	}
}
