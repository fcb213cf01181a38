/*
 * Checks the lobby (choose_scene) against the server's replies. EnterLobby sets the replies, saves
 * a profile so the splash skips the login screen, and waits for the lobby. Text then reads what
 * ChooseGameSceneScript's fields show. Replies are swapped with t.Server partway through a test,
 * and a further five-second wait lets the lobby's next poll pick them up; this is how the tests
 * see values change.
 */
using System.Linq;
using AssemblyCSharp;
using Host;
using UnityEngine;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	public class LobbyTests
	{
		/// <summary>
		/// Game.Texts lines look like "ChooseGameSceneScript.UserCoin: 50,000"; the part after the
		/// first ": " is returned, or null when no line matches the field.
		/// </summary>
		static string Text(string field) => Game.Texts().Where(s => s.StartsWith("ChooseGameSceneScript." + field + ": ")).Select(s => s.Substring(s.IndexOf(": ") + 2)).FirstOrDefault();

		/// <summary>Starts with a saved profile (and the server replies given), so the splash goes straight to the lobby.</summary>
		internal static void EnterLobby(TestGame t, params (string file, string json)[] files)
		{
			// Replies are set before the profile is saved and the game started, so the first lobby
			// requests already meet them.
			t.Server(files);
			PlayerConfig.SavePlayerData(new PlayerDataModel { UserID = "7", UserName = "Asha", SessionKey = "s-7" });
			t.Start();
			t.Wait(5f);
			Assert.Equal("choose_scene", Game.Scene);
		}

		[Fact]
		public void LobbyShowsTheUsersDataFromEveryPollAndTheBuddyBadges()
		{
			using (var t = new TestGame())
			{
				// EnterLobby calls t.Server again with no files, and the "Ravi" check below relies
				// on these replies still being served after that call.
				t.Server(("getuserdatanew.json", Stub("getuserdatanew.json", "\"Name\": \"Asha\"", "\"Name\": \"Ravi\"")),
					("buddycount.json", "{ \"Method\": \"playerCount\", \"RequestCount\": 3, \"BuddyOnline\": 4 }"));
				EnterLobby(t);
				Assert.Contains(ServerStandIn.GameServer.Received, r => r.StartsWith("WebRpc getuserdatanew {\"UserId\":\"7\""));
				// Points of 50000 are shown grouped as "50,000", and the Hammer value fills
				// UserHamer.
				Assert.Equal(new[] { "50,000", "10", "Ravi" }, new[] { Text("UserCoin"), Text("UserHamer"), Text("UserName") });
				// RequestCount fills the notification badge and BuddyOnline the online-buddy
				// badge.
				Assert.Equal(new[] { "3", "4" }, new[] { Text("Text_Notification"), Text("Text_OnlineBuddy") });
				t.Server(("getuserdatanew.json",
					Stub("getuserdatanew.json", "\"Points\": \"50000\", \"Hammer\": \"10\"", "\"Points\": \"75000\", \"Hammer\": \"8\"")));
				t.Wait(5f);
				Assert.Equal(new[] { "75,000", "8" }, new[] { Text("UserCoin"), Text("UserHamer") });
			}
		}

		[Fact]
		public void LobbyAsksForTheUpdateWhenTheServerHasANewerVersion()
		{
			using (var t = new TestGame())
			{
				t.Server(("defaultuserdatanew.json", Stub("defaultuserdatanew.json", "\"CurrentVersion\": \"1.0\"", "\"CurrentVersion\": \"1.1\"")));
				EnterLobby(t);
				// A CurrentVersion of 1.1 in the common data is what brings up the update popup
				// here.
				Assert.True(Game.Find("UpdatepopupScript").gameObject.activeInHierarchy);
				t.Run("press UpdatepopupScript.OkButton");
				Assert.Contains("market://details?id=com.example.cards", t.Log);
			}
		}

		[Fact]
		public void LobbyStartsAndTakesItsPollsWithAnEmptyServerVersionOrNoSignUpBenefits()
		{
			// Two common-data variants are tried, each in a fresh game: an empty CurrentVersion,
			// and the signupbenefit key renamed so that it is missing.
			foreach (string common in new[] { Stub("defaultuserdatanew.json", "\"CurrentVersion\": \"1.0\"", "\"CurrentVersion\": \"\""),
				Stub("defaultuserdatanew.json", "\"signupbenefit\"", "\"nosignupbenefit\"") })
				using (var t = new TestGame())
				{
					t.Server(("defaultuserdatanew.json", common), ("buddycount.json", "{ \"Method\": \"playerCount\", \"RequestCount\": 3, \"BuddyOnline\": 4 }"));
					EnterLobby(t);
					t.Server(("getuserdatanew.json", Stub("getuserdatanew.json", "\"Points\": \"50000\"", "\"Points\": \"75000\"")));
					t.Wait(5f);
					Assert.Equal(new[] { "75,000", "3" }, new[] { Text("UserCoin"), Text("Text_Notification") });
					// Even with these replies, the bonus timer must show two-digit hours, minutes
					// and seconds.
					Assert.Matches(@"^\d\d:\d\d:\d\d$", Text("BonusTimerText"));
				}
		}

		[Fact]
		public void LobbyShowsTheBlockPopupForABlockedAccountOrAStaleSession()
		{
			using (var t = new TestGame())
			{
				t.Server(("getuserdatanew.json", Stub("getuserdatanew.json", "\"IsActive\": \"true\", \"IsSessionKey\": \"1\", \"StatusMessage\": \"\"",
					"\"IsActive\": \"false\", \"IsSessionKey\": \"1\", \"StatusMessage\": \"Account blocked\"")));
				EnterLobby(t);
				Assert.True(Shows("Account blocked"));
				// Here IsSessionKey is "0", and the popup must show its SessionError rather than a
				// StatusMessage.
				t.Server(("getuserdatanew.json", Stub("getuserdatanew.json",
					"\"IsSessionKey\": \"1\", \"StatusMessage\": \"\", \"SessionError\": \"\"", "\"IsSessionKey\": \"0\", \"StatusMessage\": \"\", \"SessionError\": \"Logged in elsewhere\"")));
				t.Wait(5f);
				Assert.True(Shows("Logged in elsewhere"));
			}
		}
	}
}
