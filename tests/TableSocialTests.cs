/*
 * Covers the social features of a quick-play table reached through AtTable, with the player at
 * seat 0 and a bot at local seat 6. The inline Script is written with single quotes and becomes
 * JSON when AtTable swaps them for double quotes. Its join list sends the table rules and both
 * seats, and its on section answers events 68, 69 and 72 with replies whose braced placeholders
 * are filled from the request. Each test presses buttons, types into inputs or calls seat methods
 * through TestGame, then checks what was sent, the texts shown and the profile in PlayerConfig.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #13: at the table, quick chat, private messages, gifts, dealers, seat profiles and the info popup.</summary>
	public class TableSocialTests
	{
		static TeenPattiController Table => (TeenPattiController)Game.Find("TeenPattiController");

		/// <summary>The player (seat 0) and a bot (global seat 1, local seat 6); the server answers the dealer, tip and private-message events.</summary>
		const string Script = @"{
			'room': { 'BotProperties': { 'UserID': '9001', 'UserName': 'Bot Ravi', 'Score': '45000', 'Level': '3', 'Hammer': '5' } },
			'join': [
				{ 'code': 'TABLE_RULES', 'data': { 'BootAmt': '100', 'MaxBlind': '4', 'MaxChaal': '400', 'MaxPot': '10000', 'DealerPhotoURL': '' }, 'delay': 0.5 },
				{ 'code': 'NORMAL_PLAYER_START', 'delay': 1, 'data': [
					{ 'ActorNr': 1, 'UserId': '1', 'DbUserId': 'me', 'PlayerType': 'P', 'IsBot': false, 'Position': 0, 'IsPlayer': true },
					{ 'ActorNr': 1001, 'UserId': '1001', 'DbUserId': null, 'PlayerType': 'D', 'IsBot': true, 'Position': 1, 'IsPlayer': true } ] } ],
			'on': {
				'68': [[ { 'code': 'CHANGE_DEALER_RESPONCE_EVENT', 'data': { 'UserId': '{UserId}', 'DealerUrl': '{DealerUrl}', 'DealerCoins': '49000' }, 'delay': 0.5 } ]],
				'69': [[ { 'code': 'DEALER_TIP_RESPONCE_EVENT', 'data': { 'UserId': '{UserId}', 'UserScore': '48990', 'TipAmount': '{DealerCoins}' }, 'delay': 0.5 } ]],
				'72': [[ { 'code': 'PRIVATE_MESSAGE_RESPONCE_EVENT', 'data': { 'UserId': '9001', 'Position': 6, 'Message': 'Thank you!' }, 'delay': 0.5 } ]] } }";

		/// <summary>Joins a quick-play table from the lobby with that many chips; the player and the bot are seated.</summary>
		static TestGame AtTable(string points = "50000")
		{
			// The TestGame goes back to the caller undisposed, and each test's using block
			// disposes it.
			var t = new TestGame();
			// The points argument replaces the stub's 50000, so a test can start with fewer chips.
			LobbyTests.EnterLobby(t, ("table.json", Script.Replace('\'', '"')),
				("getuserdatanew.json", Stub("getuserdatanew.json", "\"Points\": \"50000\"", "\"Points\": \"" + points + "\"")));
			t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
			// If both seats do not show their names after 5 s, AtTable fails before the test's own
			// steps.
			t.Wait(5f);
			Assert.Equal(new[] { "Asha", "Bot Ravi" }, new[] { Text("MyPlayerController.PlayerName"), Text("PlayerController.PlayerName") });
			return t;
		}

		[Fact]
		public void QuickChatSendsATypedOrPresetMessageToTheSendersBubbleForFiveSecondsAndNoEmptyOne()
		{
			using (var t = AtTable())
			{
				t.Run("press TeenPattiSceneScript.ChatButton");
				Assert.Equal(new[] { "Hello!", "Good luck", "Well played" }, Texts("DefaultMessageText.MessageText"));
				// Sending with an empty input sends no RPC and keeps the quick chat open. Typed
				// text goes to all as a PlayerMessage from seat 0 and closes it.
				t.Run("type QuichChat.MessageInput", "press QuichChat.SendMessageButton");
				Assert.False(Sent("RPC PlayerMessage"));
				Assert.True(Game.Find("QuichChat").gameObject.activeInHierarchy);
				t.Run("type QuichChat.MessageInput Hello table", "press QuichChat.SendMessageButton");
				Assert.True(Sent("RPC PlayerMessage(0, Hello table) All"));
				Assert.False(Game.Find("QuichChat").gameObject.activeInHierarchy);
				// The message stays in seat 0's bubble for five seconds: it is still shown at 4.5
				// s and hidden by 5.5 s.
				var bubble = Table.TableController.ChatView0;
				Assert.Equal("Hello table", bubble.ChatMessage.text);
				t.Wait(4.5f);
				Assert.True(bubble.gameObject.activeSelf);
				t.Wait(1f);
				Assert.False(bubble.gameObject.activeSelf);
				// Preset row 1 sends the same RPC with its own text.
				t.Run("press TeenPattiSceneScript.ChatButton", "press DefaultMessageText[1].Button");
				Assert.True(Sent("RPC PlayerMessage(0, Good luck) All"));
				Assert.Equal("Good luck", Text("ChatView.ChatMessage"));
			}
		}

		[Fact]
		public void APrivateMessageToASeatGoesOutAsEvent72AndTheServersEvent77ShowsTheRedBubble()
		{
			using (var t = AtTable())
			{
				// Opens the bot's profile from its seat; the private-message chat is reached from
				// there.
				t.Run("call PlayerController[0].SetProfileData");
				t.Wait(0.5f);
				t.Run("press PlayerProfileHandler.Button_SendMessage", "type BuddyChatHandler.MessageInput Hi Ravi", "press BuddyChatHandler.SendMessageButton");
				// The message goes out as event 72 to the bot's UserId. The script's answer to 72
				// puts the reply in seat 6's bubble, and both bubbles take the same red.
				Assert.True(Sent("event 72  {\"Position\":0,\"UserId\":\"9001\",\"Message\":\"Hi Ravi\"}"));
				t.Wait(1f);
				Color red = new Color32(225, 22, 14, 255);
				var mine = Table.TableController.ChatView0;
				var bots = Table.TableController.ChatView6;
				Assert.Equal(new[] { "Hi Ravi", "Thank you!" }, new[] { mine.ChatMessage.text, bots.ChatMessage.text });
				Assert.Equal(new[] { red, red }, new[] { mine.GetComponent<Image>().color, bots.GetComponent<Image>().color });
				Assert.True(bots.gameObject.activeSelf);
			}
		}

		[Fact]
		public void AGiftForTheTableIsPaidSentAndShownOnEverySeatAndTooFewChipsBuyNothing()
		{
			using (var t = AtTable("600"))
			{
				// With 600 chips, the gift costs 100 for one player and 200 for the whole table.
				t.Run("call GiftPopupHandler.ShowGiftPopup PlayerController[0]");
				t.Wait(1f);
				Assert.Equal(new[] { "Drinks", "Flowers" }, Texts("GiftTypeHandler.TxtGiftType"));
				Assert.Equal(new[] { "Buy for Bot Ravi", "100", "200" }, new[] { Text("GiftPopupHandler._buyForPlayer"), Text("GiftPopupHandler.giftPriceOne"), Text("GiftPopupHandler.giftPriceAll") });
				// Buying for the table sends UpdatePoints with 600 − 200 = 400 and a gift RPC
				// naming both users; on both seats the gift sprite's name is the gift's image URL.
				t.Run("press GiftPopupHandler.BtnBuyForTable");
				t.Wait(1f);
				Assert.True(Sent("WebRpc UpdatePoints {\"UserId\":\"7\",\"Points\":\"400\",\"Method\":\"\"}"));
				Assert.True(Sent("RPC PlayerSendGifts({\"SenderId\":\"7\",\"recieverId\":[\"7\",\"9001\"],\"GiftId\":\"11\""));
				const string tea = "https://images.example/gifts/tea.png";
				Assert.Equal(new[] { tea, tea }, new[] { Table.PlayerController0, Table.PlayerController6 }.Select(p => p.reciverGiftPos.GetComponent<Image>().sprite.name));
				Assert.Equal("400", Text("MyPlayerController.PlayerScore"));

				// the flowers cost 500: too many for the 400 chips left
				t.Run("call GiftPopupHandler.ShowGiftPopup PlayerController[0]");
				t.Wait(1f);
				t.Run("press GiftTypeHandler[1].Button");
				Assert.Equal("500", Text("GiftPopupHandler.giftPriceOne"));
				t.Run("press GiftPopupHandler.BtnBuyForPlayer");
				Assert.Contains("Dont have enough chips", t.Log);
				// Exactly one UpdatePoints is in the server log, so the refused buy sent none and
				// the saved score stays 400.
				Assert.Single(ServerStandIn.GameServer.Received, r => r.StartsWith("WebRpc UpdatePoints"));
				Assert.Equal("400", PlayerConfig.GetPlayerData().Score);
			}
		}

		[Fact]
		public void AChosenDealerIsSentAndEvent70PutsItsPictureOnTheTableAndATipIsThanked()
		{
			using (var t = AtTable())
			{
				// The dealer list offers two dealers, the first free and the second for 1,000.
				t.Run("press TableController.ButtonDealerChange");
				t.Wait(1f);
				Assert.Equal(new[] { "Meera", "Kiran" }, Texts("DealerListItemHandler.Dealer_Name"));
				Assert.Equal(new[] { "Free", "1,000" }, Texts("DealerListItemHandler.Dealer_Amount"));
				t.Run("press DealerListItemHandler[1].Button");
				Assert.Equal("Do you want to set Kiran as Dealer?", Text("YesNolPopupHandler.Text_YesNoMessage"));
				// Confirming sends dealerchange with the dealer id and event 68 with its picture
				// URL and price, then closes the list. The reply's DealerCoins of 49000 (the 50000
				// start less 1000) becomes the player's score.
				t.Run("press YesNolPopupHandler.Button_Yes");
				const string kiran = "https://images.example/dealers/kiran.png";
				Assert.True(Sent("WebRpc dealerchange {\"UserId\":\"7\",\"DealerId\":\"2\",\"TableId\":\"1\"}"));
				Assert.True(Sent("event 68  {\"UserId\":\"7\",\"DealerUrl\":\"" + kiran + "\",\"DealerCoins\":\"1000\"}"));
				Assert.False(Game.Find("DealerListPopupHandler").gameObject.activeInHierarchy);
				t.Wait(1f);
				Assert.Equal(kiran, Table.TableController.Game_Delear.sprite.name);
				Assert.Equal(new[] { "Asha requested for change the dealer.", "49,000" }, new[] { Text("TableController.NextGameMessage"), Text("MyPlayerController.PlayerScore") });

				// The table's tip button sends event 69 with 10 coins and no URL; the reply thanks
				// the player and sets the score to 49000 − 10 = 48990.
				t.Run("press TableController.ButtonDealerTip");
				Assert.True(Sent("event 69  {\"UserId\":\"7\",\"DealerUrl\":\"\",\"DealerCoins\":\"10\"}"));
				t.Wait(1f);
				Assert.Equal(new[] { "Asha thank you for tip", "48,990" }, new[] { Table.TableController.DealerMessageView.ChatMessage.text, Text("MyPlayerController.PlayerScore") });

				// the list's own tip: raised, then the list reopened at 10 shows 10
				t.Run("press TableController.ButtonDealerChange", "press DealerListPopupHandler.ButtonPlus");
				// One press of plus raises the list's tip from 10 to 20.
				Assert.Equal("20", Text("DealerListPopupHandler.TextTipAmount"));
				t.Run("press DealerListPopupHandler.ButtonClose", "press TableController.ButtonDealerChange");
				Assert.Equal("10", Text("DealerListPopupHandler.TextTipAmount"));
			}
		}

		[Fact]
		public void ASeatsProfileShowsItsFiguresAndTheBuddyButtonsTheReplySays()
		{
			using (var t = AtTable())
			{
				var profile = (PlayerProfileHandler)Game.Find("PlayerProfileHandler");
				// open sets a new getplayerstatics reply carrying the given ResponseMessage and
				// opens that seat's profile. It returns whether the add button, the remove button
				// and the buddy-message panel are shown.
				Func<string, string, bool[]> open = (seat, reply) =>
				{
					// TotalGamePlayed is the request's UserId followed by 2: 90012 for the bot's
					// 9001 and 72 for the player's 7.
					t.Server(("getplayerstatics.json", "{ \"UserId\": \"{UserId}\", \"BestHand\": \"\", \"TotalGamePlayed\": \"{UserId}2\", \"TotalGameWin\": \"5\", \"HeigstWinCoin\": \"4000\", " +
						"\"BiggestWinCoin\": \"9000\", \"Level\": \"3\", \"Friends\": \"2\", \"Diamond\": \"10\", \"IsBlocked\": false, \"IsBuddy\": false, \"IsOpponentBlocked\": false, \"ResponseMessage\": \"" + reply + "\" }"));
					t.Run("call " + seat + ".SetProfileData");
					t.Wait(0.5f);
					return new[] { profile.Button_AddBuddy.gameObject.activeSelf, profile.Button_RemoveBuddy.gameObject.activeSelf, profile.buddyDetailmsg.transform.parent.gameObject.activeSelf };
				};
				// the bot's seat
				Assert.Equal(new[] { true, false, false }, open("PlayerController[0]", "Add Buddy"));
				Assert.True(Sent("WebRpc getplayerstatics {\"UserId\":\"9001\",\"PlayerUserID\":\"7\"}"));
				Assert.Equal(new[] { "Bot Ravi", "User ID : 9001", "90012", "9000", "Level 3", "Friends: 2" },
					new[] { "Text_PlayerName", "Text_PlayerID", "Text_PlayedGame", "Text_BigestChipsWon", "Text_PlayerLevel", "Text_PlayerFriends" }.Select(f => Text("PlayerProfileHandler." + f)));
				// A Remove Buddy reply swaps which buddy button is shown.
				Assert.Equal(new[] { false, true, false }, open("PlayerController[0]", "Remove Buddy"));
				// the player's own seat
				Assert.Equal(new[] { false, false, true }, open("MyPlayerController", "Pending request"));
				Assert.Equal(new[] { "Asha", "72", "Pending request" }, new[] { Text("PlayerProfileHandler.Text_PlayerName"), Text("PlayerProfileHandler.Text_PlayedGame"), profile.buddyDetailmsg.text });
				Assert.Equal(new[] { false, false, true }, open("MyPlayerController", "Requested"));
				Assert.Equal("Requested you", profile.buddyDetailmsg.text);
			}
		}

		[Fact]
		public void FromASeatsProfileABuddyIsRequestedAndBlocked()
		{
			using (var t = AtTable())
			{
				t.Run("call PlayerController[0].SetProfileData");
				t.Wait(0.5f);
				// Add buddy sends addbuddy with the request message and hides the add button;
				// block sends BlockUser and closes the profile.
				t.Run("press PlayerProfileHandler.Button_AddBuddy");
				Assert.True(Sent("WebRpc addbuddy {\"UserID\":\"7\",\"BuddyID\":\"9001\",\"Message\":\"Asha sent a buddy request.\",\"RequestType\":\"Buddy\",\"Action\":\"requestBuddy\""));
				var profile = (PlayerProfileHandler)Game.Find("PlayerProfileHandler");
				Assert.False(profile.Button_AddBuddy.gameObject.activeSelf);
				t.Run("press PlayerProfileHandler.Button_Block");
				Assert.True(Sent("WebRpc BlockUser {\"UserID\":\"7\",\"BuddyID\":\"9001\",\"Message\":\"Asha Blocked You.\",\"RequestType\":\"Buddy\",\"Action\":\"blockuser\""));
				Assert.False(profile.gameObject.activeInHierarchy);
			}
		}

		[Fact]
		public void TheInfoPopupShowsTheTablesLimits()
		{
			using (var t = AtTable())
			{
				// The info popup shows the four limits from the script's TABLE_RULES.
				t.Run("press TeenPattiSceneScript.InformationButton");
				Assert.Equal(new[] { "100", "4", "400", "10000" }, new[] { "BootAmt", "MaxBlind", "MaxChaal", "MaxPot" }.Select(f => Text("InfoPopup." + f)));
			}
		}

		/// <summary>Issue #19: the lobby's store, leaderboard and notification popups, opened from the table.</summary>
		[Fact]
		public void TheStoreLeaderboardAndNotificationsOpenAtTheTableAsInTheLobby()
		{
			using (var t = AtTable())
			{
				// The table's buy button opens the same plan list as the lobby, and an unpaid buy
				// shows the same failure message.
				t.Run("press TeenPattiSceneScript.BuyButton");
				t.Wait(0.5f);
				Assert.Equal(new[] { "Rs. 99", "Rs. 399" }, Texts("BuySpecialOffer.Price"));
				t.Run("press BuySpecialOffer[0].Button");
				Assert.Contains("Billing: chips_100k not paid", t.Log);
				Assert.Equal("Please download original APK from Play Store", Text("MessagePopupScript.Message"));
				// The leaderboard switches from the global list to the weekly contest and back,
				// each list read after half a second.
				t.Run("press TeenPattiSceneScript.LeaderBoard");
				t.Wait(0.5f);
				Assert.Equal(new[] { "Ravi", "Meera" }, Texts("LeaderBoardCellDataSet.Name"));
				t.Run("press LeaderboardPopup.WeeklyContest");
				t.Wait(0.5f);
				Assert.Equal(new[] { "Kabir" }, Texts("LeaderBoardCellDataSet.Name"));
				t.Run("press LeaderboardPopup.GlobalButton");
				t.Wait(0.5f);
				Assert.Equal(new[] { "Ravi", "Meera" }, Texts("LeaderBoardCellDataSet.Name"));
				// Accepting a buddy request from the notifications sends addbuddy with acceptBuddy
				// and event 36 to the requester's id.
				t.Run("press TeenPattiSceneScript.Button_Notification");
				t.Wait(0.5f);
				Assert.Equal(new[] { "Kabir sent a buddy request." }, Texts("NotificationItem_AddBuddy.Message"));
				t.Run("press NotificationItem_AddBuddy[0].Button_Accept");
				Assert.True(Sent("WebRpc addbuddy {\"UserID\":\"7\",\"BuddyID\":\"1002\",\"Message\":\"Asha accepted your buddy request.\",\"RequestType\":\"Buddy\",\"Action\":\"acceptBuddy\""));
				Assert.True(Sent("event 36  {\"UserID\":\"7\",\"BuddyID\":\"1002\""));
			}
		}
	}
}
