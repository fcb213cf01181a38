using System.Linq;
using AssemblyCSharp;
using Host;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #12: the buddy popup's tabs in the lobby and at the table, against the server stand-in's replies.</summary>
	public class BuddyTests
	{
		/// <summary>
		/// Matches by substring, so Assert.Single means exactly one recorded request contains the
		/// text. A bare "WebRpc buddygiftcoin" counts every gift request. A longer prefix such as
		/// the one with ToUserId 3001 and Coins 2000 also pins recipient and amount while leaving
		/// the rest of the JSON unchecked.
		/// </summary>
		static string[] Sent(string part) => ServerStandIn.GameServer.Received.Where(r => r.Contains(part)).ToArray();

		/// <summary>
		/// The cast throws if the named object is of another type. An index in the name picks one
		/// row in the order Texts lists them: rows 0, 1 and 2 send buddy IDs 3001, 3002 and 3003 in
		/// the tests below.
		/// </summary>
		static T Find<T>(string name) where T : UnityEngine.Component => (T)Game.Find(name);

		/// <summary>
		/// Builds a getbuddytableinfo reply in which only the lobby name and the boot amount vary.
		/// The table name stays fixed so the joining test can compare it with the room it ends up
		/// in.
		/// </summary>
		static string TableInfo(string lobby, string boot) =>
			"{\"UserId\":3001,\"TableName\":\"3001_202612131000000000\",\"BootAmt\":\"" + boot + "\",\"MaxBet\":\"12800\",\"PotLimit\":\"102400\",\"lobbyName\":\"" + lobby + "\",\"GameVariation\":\"\",\"GameSpeed\":\"False\"}";

		/// <summary>Starts with a saved profile (the lobby's poll gives it 50,000 chips) and opens the buddy popup.</summary>
		static void OpenBuddyList(TestGame t, params (string file, string json)[] replies)
		{
			// EnterLobby saves the profile and waits in the lobby; the extra second after the
			// press gives the popup time to request the buddy list and fill its rows before any
			// check.
			LobbyTests.EnterLobby(t, replies);
			t.Run("press ChooseGameSceneScript.Button_BuddyList");
			t.Wait(1f);
		}

		[Fact]
		public void BuddyListShowsEachBuddyAndTheSearchNarrowsIt()
		{
			using (var t = new TestGame())
			{
				OpenBuddyList(t);
				// The initial list request leaves BuddyID, Message and RequestType empty; UserID 7
				// is the one from the profile EnterLobby saves.
				Assert.Single(Sent("WebRpc addbuddy {\"UserID\":\"7\",\"BuddyID\":\"\",\"Message\":\"\",\"RequestType\":\"\",\"Action\":\"getBuddyList\"}"));
				Assert.Equal(new[] { "Ravi", "Meena", "Kabir" }, Texts("BuddyListItemHandler.Player_Name"));
				Assert.Equal(new[] { "Level :4", "Level :2", "Level :7" }, Texts("BuddyListItemHandler.Player_Level"));
				// Scores are shown with thousands separators, e.g. 32000 becomes "Chips :32,000".
				Assert.Equal(new[] { "Chips :32,000", "Chips :12,500", "Chips :98,000" }, Texts("BuddyListItemHandler.Player_Score"));
				// The rows' online markers read online, offline, online; later tests rely on row 1
				// being offline.
				Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(i => Find<BuddyListItemHandler>("BuddyListItemHandler[" + i + "]").IsOnline_GameObject.activeSelf));
				// "KA" leaves only the third name, which holds "Ka" but not "KA", so the search
				// ignores case; "zz" matches nothing, and typing an empty string brings all three
				// rows back.
				t.Run("type BuddyListHandler.SearchingText KA");
				Assert.Equal(new[] { "Kabir" }, Texts("BuddyListItemHandler.Player_Name"));
				t.Run("type BuddyListHandler.SearchingText zz");
				Assert.Empty(Texts("BuddyListItemHandler.Player_Name"));
				t.Run("type BuddyListHandler.SearchingText");
				Assert.Equal(3, Texts("BuddyListItemHandler.Player_Name").Length);
			}
		}

		[Fact]
		public void FacebookFriendsTabListsTheFriendsAndSendsThemAnyChipsAboveNothing()
		{
			using (var t = new TestGame())
			{
				OpenBuddyList(t);
				t.Run("press BuddyListPopupHandler.Button_Friends");
				t.Wait(1f);
				Assert.Single(Sent("WebRpc getfblist {\"UserID\":\"7\"}"));
				Assert.Equal(new[] { "Ravi K", "Level :5", "Chips :41,000" },
					new[] { "Player_Name", "Player_Level", "Player_Score" }.SelectMany(f => Texts("FBFriendListItemHandler." + f)));
				// Opening the friends tab empties the buddy rows, so the two tabs never show
				// together.
				Assert.Empty(Texts("BuddyListItemHandler.Player_Name"));
				// A transfer of 0 is refused before any confirmation. 500 then goes through the
				// yes/no popup and is sent once, to ID 2001 from the friends reply.
				t.Run("press FBFriendListItemHandler[0].Button_SendChips", "type ChipsSendPopupHandler.Text_ChipsValue 0", "press ChipsSendPopupHandler.Button_SendChips");
				Assert.Equal(new[] { "Transfer chips must be grater to 0!" }, Texts("ChipsSendPopupHandler.Text_ErrorLog"));
				t.Run("type ChipsSendPopupHandler.Text_ChipsValue 500", "press ChipsSendPopupHandler.Button_SendChips", "press YesNolPopupHandler.Button_Yes");
				Assert.Single(Sent("WebRpc buddygiftcoin {\"FromUserId\":\"7\",\"ToUserId\":\"2001\",\"Coins\":\"500\",\"Action\":\"insert\"}"));
			}
		}

		[Fact]
		public void EachFacebookFriendsRowSendsChipsToAndJoinsThatFriend()
		{
			using (var t = new TestGame())
			{
				// The getfblist reply gains a second online friend (ID 2002) after the first. The
				// single gift request below, to 2001, shows that row 0 still targets the first
				// friend.
				OpenBuddyList(t, ("getfblist.json", Stub("getfblist.json", "\"IsOnline\": \"True\" }", "\"IsOnline\": \"True\" }, { \"BuddyID\": \"2002\", \"BuddyImageURL\": \"\", \"BuddyName\": \"Sita M\", \"IsBlock\": \"false\", \"Score\": \"8000\", \"Level\": \"3\", \"IsOnline\": \"True\" }")));
				t.Run("press BuddyListPopupHandler.Button_Friends");
				t.Wait(1f);
				t.Run("press FBFriendListItemHandler[0].Button_SendChips", "type ChipsSendPopupHandler.Text_ChipsValue 500", "press ChipsSendPopupHandler.Button_SendChips");
				Assert.Equal(new[] { "Do you want to send 500 Chips to Ravi K?" }, Texts("YesNolPopupHandler.Text_YesNoMessage"));
				Assert.Empty(Texts("ChipsSendPopupHandler.Text_ErrorLog"));
				t.Run("press YesNolPopupHandler.Button_Yes");
				Assert.Single(Sent("WebRpc buddygiftcoin"));
				Assert.Single(Sent("WebRpc buddygiftcoin {\"FromUserId\":\"7\",\"ToUserId\":\"2001\",\"Coins\":\"500\""));
				t.Run("press FBFriendListItemHandler[0].Button_JoinGame");
				t.Wait(1f);
				// Joining from a friend row opens the same join popup as a buddy row, titled with
				// that friend's name.
				Assert.Equal(new[] { "Would You Like To Play Game With Your Buddy Ravi K" }, Texts("JoinGameBuddyHandler.Text_TableInfo_Title"));
			}
		}

		[Fact]
		public void RemovingABuddyAsksFirstAndUnblockingTakesOneFromTheBlockedTab()
		{
			using (var t = new TestGame())
			{
				OpenBuddyList(t);
				t.Run("press BuddyListItemHandler[0].Button_DeleteBuddy");
				Assert.Equal(new[] { "Are you want to remove Ravi from buddy?" }, Texts("RemoveCancelPopupHandler.Text_YesNoMessage"));
				// Nothing has been sent yet: removal waits for the confirmation button.
				Assert.Empty(Sent("removeBuddy"));
				t.Run("press RemoveCancelPopupHandler.Button_Remove");
				t.Wait(1f);
				Assert.Single(Sent("WebRpc addbuddy {\"UserID\":\"7\",\"BuddyID\":\"3001\",\"Message\":\"Asha Removed You from Buddy List.\",\"RequestType\":\"Buddy\",\"Action\":\"removeBuddy\""));
				var remove = Find<RemoveCancelPopupHandler>("RemoveCancelPopupHandler");
				Assert.True(remove.Success_Dialog.activeSelf);
				t.Run("press RemoveCancelPopupHandler.Button_Ok");
				// The OK button on the success dialog hides the whole remove popup, not just the
				// dialog.
				Assert.False(remove.gameObject.activeSelf);

				t.Run("press BuddyListPopupHandler.Button_BlockBuddyList");
				t.Wait(1f);
				// The blocked tab is filled by its own blockUserList request; unblocking row 0
				// sends removeBlock for that user (3004). A second later its progress dialog is
				// gone, once the reply is handled.
				Assert.Single(Sent("\"Action\":\"blockUserList\""));
				Assert.Equal(new[] { "Sunil" }, Texts("BlockBuddyListItemHandler.Player_Name"));
				var blocked = Find<BlockBuddyListItemHandler>("BlockBuddyListItemHandler[0]");
				t.Run("press BlockBuddyListItemHandler[0].Button_UnBlockBuddy");
				Assert.Single(Sent("WebRpc BlockUser {\"UserID\":\"7\",\"BuddyID\":\"3004\",\"Message\":\"Asha Unblocked You.\",\"RequestType\":\"Buddy\",\"Action\":\"removeBlock\""));
				t.Wait(1f);
				Assert.False(blocked.ProgressDialog.activeSelf);
			}
		}

		[Fact]
		public void AnOnlineBuddyGetsAPresetMessage()
		{
			using (var t = new TestGame())
			{
				OpenBuddyList(t);
				// Row 1 is the offline buddy, so its message button is hidden.
				Assert.False(Find<BuddyListItemHandler>("BuddyListItemHandler[1]").Button_Message.gameObject.activeSelf);
				// Preset message 4 goes out as "Nice Game" with RequestType Message, and sending
				// closes the chat popup.
				t.Run("press BuddyListItemHandler[0].Button_Message", "press BuddyChatHandler.ChatMessage4", "press BuddyChatHandler.SendMessageButton");
				Assert.Single(Sent("WebRpc addbuddy {\"UserID\":\"7\",\"BuddyID\":\"3001\",\"Message\":\"Nice Game\",\"RequestType\":\"Message\",\"Action\":\"Message\""));
				Assert.False(Find<BuddyChatHandler>("BuddyChatHandler").gameObject.activeSelf);
			}
		}

		[Fact]
		public void ChipsSentFromTheLobbyGoToThePressedBuddyWithItsOwnOnlineState()
		{
			using (var t = new TestGame())
			{
				OpenBuddyList(t);
				t.Run("press BuddyListItemHandler[1].Button_SendChips", "type ChipsSendPopupHandler.Text_ChipsValue 2000", "press ChipsSendPopupHandler.Button_SendChips", "press YesNolPopupHandler.Button_Yes");
				Assert.Single(Sent("WebRpc buddygiftcoin"));
				Assert.Single(Sent("WebRpc buddygiftcoin {\"FromUserId\":\"7\",\"ToUserId\":\"3002\",\"Coins\":\"2000\""));
				// The gift to row 1, the offline buddy, raises no event 67. The same gift to row
				// 0, who is online, does, so the event depends on the pressed row's own online
				// state and not on another row's.
				Assert.DoesNotContain("RaiseEvent 67", t.Log);
				// The success popup is closed with its OK button before the second transfer
				// starts.
				t.Run("press ChipsSendPopupHandler.Button_Ok", "press BuddyListItemHandler[0].Button_SendChips", "type ChipsSendPopupHandler.Text_ChipsValue 2000", "press ChipsSendPopupHandler.Button_SendChips", "press YesNolPopupHandler.Button_Yes");
				Assert.Single(Sent("WebRpc buddygiftcoin {\"FromUserId\":\"7\",\"ToUserId\":\"3001\",\"Coins\":\"2000\""));
				Assert.Contains("RaiseEvent 67", t.Log);
			}
		}

		[Fact]
		public void ChipsSentAtTheTableAreCheckedConfirmedAndSentOnceAndBothBalancesFollow()
		{
			using (var t = new TestGame())
			{
				// The table reply seats user 3001, the first buddy. Its later entry for ToUserId
				// 3001 now carries 34500, so that update can be told apart from the gift reply's
				// 34000.
				string table = Shipped("table.json")
					.Replace("\"UserID\": \"9001\"", "\"UserID\": \"3001\"")
					.Replace("\"ToUserId\": \"3001\", \"FromUserCoin\": \"34000\"", "\"ToUserId\": \"3001\", \"FromUserCoin\": \"34500\"");
				// The gift reply fixes the balances afterwards: 48000 for the sender and 34000 for
				// the receiver, the values checked below.
				t.Server(("table.json", table), ("buddygiftcoin.json", "{\"FromUserId\":\"{FromUserId}\",\"ToUserId\":\"{ToUserId}\",\"FromUserCoin\":\"48000\",\"ToUserCoin\":\"34000\"}"));
				// No score is given here. The later refusal of 50001 as too many chips implies a
				// balance of 50,000.
				PlayerConfig.SavePlayerData(new PlayerDataModel { UserID = "1001", UserName = "Asha", SessionKey = "s-1" });
				t.Start();
				t.Wait(5f);
				t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
				t.Wait(12f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				t.Run("press TeenPattiSceneScript.ButtonAddBuddyList");
				t.Wait(1f);
				t.Run("press BuddyListItemHandler[0].Button_SendChips", "type ChipsSendPopupHandler.Text_ChipsValue 1000", "press ChipsSendPopupHandler.Button_SendChips");
				// At the table a transfer of exactly 1000 is refused with a 1000 floor, where the
				// lobby refused only 0.
				Assert.Equal(new[] { "Transfer chips must be grater to 1000!" }, Texts("ChipsSendPopupHandler.Text_ErrorLog"));
				t.Run("type ChipsSendPopupHandler.Text_ChipsValue 50001", "press ChipsSendPopupHandler.Button_SendChips");
				Assert.Equal(new[] { "You don't have enough chips to transfer. Please buy some chips" }, Texts("ChipsSendPopupHandler.Text_ErrorLog"));
				t.Run("type ChipsSendPopupHandler.Text_ChipsValue 2000", "press ChipsSendPopupHandler.Button_SendChips");
				// The confirmation shows the amount as 2,000 and uses other wording than the
				// lobby's popup; nothing is sent until Yes.
				Assert.Equal(new[] { "Are you sure you want to send 2,000 Chips to Ravi?" }, Texts("YesNolPopupHandler.Text_YesNoMessage"));
				Assert.Empty(Sent("buddygiftcoin"));
				t.Run("press YesNolPopupHandler.Button_Yes");
				// Within 0.2 s of Yes, exactly one gift request and one event 67 have gone out.
				t.Wait(0.2f);
				Assert.Single(Sent("WebRpc buddygiftcoin {\"FromUserId\":\"1001\",\"ToUserId\":\"3001\",\"Coins\":\"2000\",\"Action\":\"insert\"}"));
				Assert.Single(Sent("event 67 "));
				Assert.True(Find<YesNolPopupHandler>("YesNolPopupHandler").Success_Dialog.activeSelf);
				// The player's own seat and the saved profile both take the sender balance from
				// the gift reply; the seated buddy first shows the reply's receiver balance.
				Assert.Equal("48,000", Texts("MyPlayerController.PlayerScore").Single());
				Assert.Equal("48000", PlayerConfig.GetPlayerData().Score);
				Assert.All(Texts("PlayerController.PlayerScore"), s => Assert.Equal("34,000", s));
				t.Wait(1f);
				// One more second lets the table's later update arrive, and it replaces the
				// buddy's balance with 34,500.
				Assert.Contains("34,500", Texts("PlayerController.PlayerScore"));
			}
		}

		[Fact]
		public void JoiningABuddysGameNeedsAnInviteToAPrivateTableAndEnoughChips()
		{
			using (var t = new TestGame())
			{
				// With the private-table reply the join popup explains the table and hides Yes, so
				// no join is possible.
				OpenBuddyList(t, ("getbuddytableinfo.json", TableInfo("private_table", "100")));
				t.Run("press BuddyListItemHandler[2].Button_JoinGame");
				t.Wait(1f);
				Assert.Single(Sent("WebRpc getbuddytableinfo {\"UserID\":\"7\",\"BuddyID\":\"3003\""));
				Assert.StartsWith("Your Buddy Kabir Playing On Private Table.", Texts("JoinGameBuddyHandler.Text_TableInfo_Detail").Single());
				var join = Find<JoinGameBuddyHandler>("JoinGameBuddyHandler");
				Assert.False(join.Button_Yes.gameObject.activeSelf);
				t.Run("press JoinGameBuddyHandler.Button_No");
				t.Run("press BuddyListItemHandler[0].Button_JoinGame");
				t.Wait(1f);
				Assert.StartsWith("Your Buddy Ravi Playing On Private Table.", Texts("JoinGameBuddyHandler.Text_TableInfo_Detail").Single());
				t.Run("press JoinGameBuddyHandler.Button_No");

				// Here the boot of 50001 exceeds the 50,000 balance, so Yes leads to the
				// not-enough-chips message instead of a join.
				t.Server(("getbuddytableinfo.json", TableInfo("quickplay_table", "50001")));
				t.Run("press BuddyListItemHandler[2].Button_JoinGame");
				t.Wait(1f);
				t.Run("press JoinGameBuddyHandler.Button_Yes");
				Assert.Equal(new[] { "You don't have enough chips to play game. Please buy some chips" }, Texts("InfoPopup_Handler.Text_Message"));

				// With a boot of 100 the join succeeds and the room is the one named in the reply.
				t.Server(("getbuddytableinfo.json", TableInfo("quickplay_table", "100")));
				t.Run("press BuddyListItemHandler[2].Button_JoinGame");
				t.Wait(1f);
				Assert.Equal(new[] { "Would You Like To Play Game With Your Buddy Kabir" }, Texts("JoinGameBuddyHandler.Text_TableInfo_Title"));
				t.Run("press JoinGameBuddyHandler.Button_Yes");
				t.Wait(3f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				Assert.Equal("3001_202612131000000000", PhotonNetwork.room.name);
			}
		}

		[Fact]
		public void AnEmptySeatInvitesABuddyToThePlayersTable()
		{
			using (var t = new TestGame())
			{
				// The stock table-info reply lets row 0's join reach the table, where the empty
				// seats are available.
				OpenBuddyList(t);
				t.Run("press BuddyListItemHandler[0].Button_JoinGame");
				t.Wait(1f);
				t.Run("press JoinGameBuddyHandler.Button_Yes");
				t.Wait(10f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				t.Run("press InviteButtonHandler[0].ButtonInvite");
				t.Wait(1f);
				var row = Find<BuddyListItemHandler>("BuddyListItemHandler[1]");
				// In invite mode a row shows only its invite button; send-chips and delete are
				// hidden.
				Assert.Equal(new[] { false, false, true }, new[] { row.Button_SendChips, row.Button_DeleteBuddy, row.Button_Invite }.Select(b => b.gameObject.activeSelf));
				t.Run("press BuddyListItemHandler[1].Button_Invite");
				// The invite carries the current room's name as TableName.
				Assert.Single(Sent("WebRpc addbuddy {\"UserID\":\"7\",\"BuddyID\":\"3002\",\"Message\":\" Invited you on his Private Table\",\"RequestType\":\"Invite\",\"Action\":\"Invite\",\"TableName\":\"3001_202612131000000000\"}"));
				t.Wait(1f);
				// Once sent, the invite button is disabled, so the same buddy cannot be invited
				// twice from this popup.
				Assert.False(row.Button_Invite.enabled);
				t.Run("press BuddyListPopupHandler.ButtonClose");
				// Closing the popup clears the static invite flag, so a later opening starts in
				// the normal mode.
				Assert.False(InviteButtonHandler.IsClickOnInvite);
			}
		}
	}
}
