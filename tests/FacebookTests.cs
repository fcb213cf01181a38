/*
 * Drives the Facebook login button on the login screen, the lobby's Facebook button and the
 * lobby's invite through a TestGame. The Facebook user comes from the static
 * FacebookSettings.User, and server replies are swapped between presses. Each test checks the
 * CreateProfile web RPC text recorded by ServerStandIn.GameServer, the saved PlayerConfig profile
 * and Game.Scene. It then sets FacebookSettings.User back to null, so the static value does not
 * reach the next test.
 */
using System.Linq;
using AssemblyCSharp;
using Facebook.Unity;
using Host;
using Xunit;

namespace Tests
{
	/// <summary>Issue #14: Facebook login, linking, sign-out and invite through the Facebook stand-in.</summary>
	public class FacebookTests
	{
		/// <summary>
		/// Sent matches any recorded CreateProfile request that contains the fragment, so two Sent
		/// calls joined by &amp;&amp; may be satisfied by different requests.
		/// </summary>
		static bool Sent(string part) => ServerStandIn.GameServer.Received.Any(r => r.StartsWith("WebRpc CreateProfile ") && r.Contains(part));

		/// <summary>Signs the Facebook stand-in in as this user (null: every login is cancelled) for one test.</summary>
		static TestGame Start(string facebookUser)
		{
			var t = new TestGame();
			FacebookSettings.User = facebookUser;
			// GameConstants.IsLoginWithFacebook is static, so it is cleared before the game starts
			// rather than left over from an earlier test.
			GameConstants.IsLoginWithFacebook = false;
			t.Server();
			return t;
		}

		[Fact]
		public void FacebookLoginReadsTheUserAndFriendsThenCreatesTheProfileOrIsCancelledWithoutAUser()
		{
			using (var t = Start(null))
			{
				t.Start();
				t.Wait(5f);
				t.Run("press LoginSceneScript.FacebookLoginButton");
				t.Wait(2f);
				Assert.Contains("Facebook: login cancelled", t.Log);
				Assert.DoesNotContain(ServerStandIn.GameServer.Received, r => r.StartsWith("WebRpc CreateProfile"));
				Assert.Equal("login_scene", Game.Scene);

				FacebookSettings.User = "555|Asha Rao|asha@example.com";
				// This reply says the account is already playing elsewhere, so the login below
				// stops on login_scene.
				t.Server(("CreateProfile.json", TestGame.Stub("CreateProfile.json", "\"AlreadyPlaying\": false, \"LogoutMsg\": \"\"", "\"AlreadyPlaying\": true, \"LogoutMsg\": \"Playing on another device\"")));
				t.Run("press LoginSceneScript.FacebookLoginButton");
				t.Wait(2f);
				Assert.Equal("login_scene", Game.Scene);
				// a second login on the same screen
				t.Server(("CreateProfile.json", TestGame.Shipped("CreateProfile.json")));
				t.Run("press LoginSceneScript.FacebookLoginButton");
				t.Wait(2f);
				// The user string is read as id, name and email: id 555 becomes the FacebookId and
				// part of the picture path, and IsGuest is sent as the string "0".
				Assert.True(Sent("\"Name\":\"Asha Rao\",\"IsGuest\":\"0\",\"Email\":\"asha@example.com\",\"Pic\":\"https://graph.facebook.com/555/picture"));
				Assert.True(Sent("\"FacebookId\":\"555\"") && Sent("\"FacebookFriendsIds\":\"2001\""));
				Assert.False(FB.IsLoggedIn);
				Assert.Equal("choose_scene", Game.Scene);
				// The saved profile has UserID 1002, and its IsGuest is the string "false", not
				// the "0" that was sent.
				Assert.Equal(new[] { "1002", "555", "false" }, new[] { PlayerConfig.GetPlayerData().UserID, PlayerConfig.GetPlayerData().FacebookID, PlayerConfig.GetPlayerData().IsGuest });
				FacebookSettings.User = null;
			}
		}

		[Fact]
		public void TheLobbysFacebookButtonLinksAGuestAndSignsAFacebookPlayerOut()
		{
			using (var t = Start("555|Asha Rao|asha@example.com"))
			{
				PlayerConfig.SavePlayerData(new PlayerDataModel { UserID = "7", UserName = "Asha", SessionKey = "s-7", IsGuest = "true" });
				t.Start();
				t.Wait(5f);
				// The profile saved above is a guest, so this first press links the Facebook
				// account and replaces the profile with UserID 1002.
				t.Run("press ChooseGameSceneScript.FacebookLoginButton");
				t.Wait(1f);
				Assert.True(Sent("\"FacebookId\":\"555\"") && Sent("\"FacebookFriendsIds\":\"2001\""));
				Assert.Equal(new[] { "1002", "555", "false" }, new[] { PlayerConfig.GetPlayerData().UserID, PlayerConfig.GetPlayerData().FacebookID, PlayerConfig.GetPlayerData().IsGuest });
				Assert.False(Game.Find("LoginOverlay").gameObject.activeSelf);
				Assert.Equal("choose_scene", Game.Scene);

				// Pressed again with a Facebook profile, the same button signs out: the profile is
				// cleared and the login screen loads.
				t.Run("press ChooseGameSceneScript.FacebookLoginButton");
				t.Wait(1f);
				Assert.False(FB.IsLoggedIn);
				Assert.Null(PlayerConfig.GetPlayerData());
				Assert.Equal("login_scene", Game.Scene);
				FacebookSettings.User = null;
			}
		}

		[Fact]
		public void InviteFromTheLobbyAnswersWithTheDialogsResultForAFacebookPlayer()
		{
			using (var t = Start("555|Asha Rao|asha@example.com"))
			{
				t.Start();
				t.Wait(5f);
				t.Run("press LoginSceneScript.FacebookLoginButton");
				t.Wait(2f);
				Assert.Equal("choose_scene", Game.Scene);
				// No wait follows this press, so the invite and its dialog result must both be in
				// the log as soon as Run returns.
				t.Run("press ChooseGameSceneScript.Button_ShareOnFacebook");
				Assert.Contains("Facebook: app invite https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en", t.Log);
				Assert.Contains("Result of invite {\"didComplete\":true,\"callback_id\":\"1\"}", t.Log);
				FacebookSettings.User = null;
			}
		}
	}
}
