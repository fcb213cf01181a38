using System.Linq;
using AssemblyCSharp;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #11: the lobby's own profile, avatar, leaderboard, inbox and notifications popups.</summary>
	public class ProfileTests
	{
		static bool Sent(string rpc, string part) => ServerStandIn.GameServer.Received.Any(r => r.StartsWith("WebRpc " + rpc + " ") && r.Contains(part));



		[Fact]
		public void OwnProfileShowsTheServersStatisticsAndBestHand()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t, ("getplayerstatics.json", Stub("getplayerstatics.json", "\"TotalGamePlayed\": \"12\"", "\"TotalGamePlayed\": \"40\"")));
				// Closed before the reply comes: the lobby still hands the statistics to the popup.
				t.Run("press ChooseGameSceneScript.PlayerImageButton", "press photoandcoins.CloseButton");
				t.Wait(1f);
				Assert.True(Sent("getplayerstatics", "{\"UserId\":\"7\",\"PlayerUserID\":\"7\"}"));
				t.Run("press ChooseGameSceneScript.PlayerImageButton");
				Assert.Equal(new[] { "40", "5", "4000", "Level 1", "10", "Friends: 0" }, new[] { "GamePlayed", "GameWon", "BigestChipsWon", "Level", "Gems", "Friends" }.Select(f => Texts("photoandcoins." + f).Single()));
				var profile = (photoandcoins)Game.Find("photoandcoins");
				Assert.Equal(new[] { "3_14", "2_14", "1_14" }, profile.BestHand.transform.Cast<Transform>().Select(c => c.GetComponent<Image>().sprite.name));
				Assert.False(profile.PackCard.activeSelf);
			}
		}

		[Fact]
		public void OwnProfileWithNoBestHandShowsThePackCard()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t, ("getplayerstatics.json", Stub("getplayerstatics.json", "\"BestHand\": \"3_14,2_14,1_14\"", "\"BestHand\": \"\"")));
				t.Run("press ChooseGameSceneScript.PlayerImageButton");
				t.Wait(1f);
				Assert.True(((photoandcoins)Game.Find("photoandcoins")).PackCard.activeSelf);
				Assert.DoesNotContain("ArgumentOutOfRangeException", t.Log);
			}
		}

		[Fact]
		public void ChosenAvatarIsSentAndTheRepliedImageBecomesThePlayersPicture()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t, ("getuserdatanew.json", Stub("getuserdatanew.json", "\"AvatarImage\": [ ", "\"AvatarImage\": [ { \"Image\": \"https://images.example/avatar2.png\" }, ")));
				t.Run("press ChooseGameSceneScript.ImagePanel");
				Assert.Equal(2, EngineHost.Objects.Count(o => o.activeInHierarchy && o.GetComponent<AvtarImageScript>() != null));
				t.Run("press AvtarImageScript[0].Button");
				t.Wait(1f);
				Assert.True(Sent("updateprofilepic", "{\"UserId\":\"7\",\"PicUrl\":\"https://images.example/avatar2.png\"}"));
				Assert.Equal("https://images.example/avatar2.png", PlayerConfig.GetPlayerData().ProfilePicUrl);
				Assert.Equal("https://images.example/avatar2.png", ((ChooseGameSceneScript)Game.Find("ChooseGameSceneScript")).UserImage.sprite.name);
				Assert.False(Game.Find("AvtarPopupScript").gameObject.activeInHierarchy);
			}
		}

		[Fact]
		public void LeaderboardTabsSwitchBetweenTheGlobalAndLastWeeksPlayers()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t);
				t.Run("press ChooseGameSceneScript.LeaderBoardButton");
				t.Wait(1f);
				Assert.True(Sent("getleaderboard", "{\"UserId\":\"7\",\"Action\":\"all\"}"));
				Assert.Equal(new[] { "Ravi", "Meera" }, Texts("LeaderBoardCellDataSet.Name"));
				Assert.Equal(new[] { "980000", "640000" }, Texts("LeaderBoardCellDataSet.Coin"));
				t.Run("call ChooseGameSceneScript.GetWeeklyLeaderBoard");
				t.Wait(1f);
				var board = (LeaderboardPopup)Game.Find("LeaderboardPopup");
				Assert.Equal(new[] { true, false }, new[] { board.WeeklyObject.activeSelf, board.LedaerboardObject.activeSelf });
				Assert.Equal(new[] { "Kabir" }, Texts("LeaderBoardCellDataSet.Name"));
				Assert.Same(board.right_blue, board.WeeklyContest.GetComponent<Image>().sprite);
				t.Run("call ChooseGameSceneScript.GetLeaderBoard");
				t.Wait(1f);
				Assert.Equal(new[] { "Ravi", "Meera" }, Texts("LeaderBoardCellDataSet.Name"));
				Assert.Same(board.Blue, board.GlobalButton.GetComponent<Image>().sprite);
			}
		}

		[Fact]
		public void InboxListsTheMessagesReadingOneSendsItsIdAndAnEmptyInboxListsNone()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t, ("notificationlist.json", "{ \"Items\": [ { \"Id\": \"31\", \"Msg\": \"Welcome\" }, { \"Id\": \"32\", \"Msg\": \"\" }, { \"Id\": \"33\", \"Msg\": \"Table tonight\" } ] }"));
				t.Run("press ChooseGameSceneScript.InboxButton");
				t.Wait(1f);
				Assert.Equal(new[] { "1. Welcome", "3. Table tonight" }, Texts("NotificationListItemScript.Message"));
				t.Run("press NotificationListItemScript[1].Button");
				t.Wait(1f);
				Assert.True(Sent("readnotification", "{\"UserId\":\"7\",\"Id\":\"33\"}"));
				Assert.False(Game.Find("InboxPopup").gameObject.activeInHierarchy);
				t.Server(("notificationlist.json", "{ \"Items\": [] }"));
				t.Run("press ChooseGameSceneScript.InboxButton");
				t.Wait(1f);
				Assert.True(Game.Find("InboxPopup").gameObject.activeInHierarchy);
				Assert.Empty(Texts("NotificationListItemScript.Message"));
			}
		}

		[Fact]
		public void NotificationsAreListedByKindAcceptingABuddyAnswersItAndAnInviteJoinsItsTable()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t);
				t.Run("press ChooseGameSceneScript.Button_Notification");
				t.Wait(1f);
				Assert.True(Sent("addbuddy", "\"UserID\":\"7\"") && Sent("addbuddy", "\"Action\":\"getNotificationList\""));
				Assert.Equal(new[] { "Kabir sent a buddy request.", "Good game!", "Meera Invited you on his Private Table" },
					new[] { "NotificationItem_AddBuddy", "NotificationItem_Message", "NotificationItem_JoinGame" }.Select(k => Texts(k + ".Message").Single()));
				t.Run("press NotificationItem_AddBuddy[0].Button_Accept");
				t.Wait(1f);
				Assert.True(Sent("addbuddy", "\"BuddyID\":\"1002\",\"Message\":\"Asha accepted your buddy request.\",\"RequestType\":\"Buddy\",\"Action\":\"acceptBuddy\""));
				Assert.Contains("RaiseEvent 36 failed: not in a room. {\"UserID\":\"7\",\"BuddyID\":\"1002\"", t.Log);
				Assert.Empty(Texts("NotificationItem_AddBuddy.Message"));
				t.Run("press NotificationItem_JoinGame[0].Button_Accept");
				t.Wait(3f);
				Assert.Equal("TeenPattiGamePlay", Game.Scene);
				Assert.Equal("1003_202612131000000000", PhotonNetwork.room.name);
				Assert.Equal(new[] { "Private Table" }, Texts("TableController.TableName"));
			}
		}

		[Fact]
		public void AnInviteToATableNoLongerOpenTellsTheJoinFailed()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t, ("rooms.json", "{}"));
				t.Run("press ChooseGameSceneScript.Button_Notification");
				t.Wait(1f);
				t.Run("press NotificationItem_JoinGame[0].Button_Accept");
				t.Wait(3f);
				Assert.Equal("choose_scene", Game.Scene);
				Assert.Contains("Room joined failed. Please try again.", Texts("MessagePopupScript.Message"));
			}
		}
	}
}
