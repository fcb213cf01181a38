/*
 * Runs the login screen through TestGame: fields are typed and buttons pressed with Run commands.
 * The createguestprofile web RPC is checked through Sent, and the outcome through Shows, the saved
 * PlayerConfig profile and Game.Scene. With no saved profile, each test starts on login_scene
 * after the five-second splash wait. Some tests swap or remove server replies to drive the refusal
 * and error paths.
 */
using System.IO;
using System.Linq;
using AssemblyCSharp;
using Host;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	public class LoginTests
	{
		/// <summary>
		/// Matches only requests of the named RPC, so a fragment found in another call does not
		/// count.
		/// </summary>
		static bool Sent(string rpc, string part) => ServerStandIn.GameServer.Received.Any(r => r.StartsWith("WebRpc " + rpc + " ") && r.Contains(part));

		[Fact]
		public void LoginValidatesItsFieldsThenLogsInAndLoadsTheLobby()
		{
			using (var t = new TestGame())
			{
				t.Server();
				t.Start();
				t.Wait(5f);
				Assert.Equal("login_scene", Game.Scene);
				// Validation order: with both fields empty the combined message shows, and a
				// missing user name is reported before a missing password.
				t.Run("press LoginSceneScript.Login");
				Assert.True(Shows("Please Enter UserName & Password!"));
				t.Run("type LoginSceneScript.LogInPassWord secret", "press LoginSceneScript.Login");
				Assert.True(Shows("Please Enter UserName!"));
				// A type command with no text empties the password field again, leaving only the
				// user name filled.
				t.Run("type LoginSceneScript.LogInPassWord", "type LoginSceneScript.LogInUsername asha", "press LoginSceneScript.Login");
				Assert.True(Shows("Please Enter Password!"));
				t.Run("type LoginSceneScript.LogInPassWord secret", "press LoginSceneScript.Login");
				t.Wait(1f);
				Assert.True(Sent("createguestprofile", "\"UserName\":\"asha\"") && Sent("createguestprofile", "\"DoAction\":\"LoginUser\""));
				// UserID 1001 comes from the default createguestprofile reply and is saved before
				// the lobby loads.
				Assert.Equal("1001", PlayerConfig.GetPlayerData().UserID);
				Assert.Equal("choose_scene", Game.Scene);
			}
		}

		[Fact]
		public void ADropOnTheLoginScreenShowsTheReconnectMessageAnimatedAlsoTheSecondTime()
		{
			using (var t = new TestGame())
			{
				t.Server();
				t.Start();
				t.Wait(5f);
				t.Run("disconnect 4");
				// After sixteen seconds the first reconnect message must be gone, so the second
				// drop is checked from a clear screen.
				t.Wait(16f);
				Assert.Null(Text("ProgressLoader.ProgressTextView"));
				t.Run("disconnect 4");
				t.Wait(0.5f);
				var seen = new string[3];
				for (int i = 0; i < 3; i++) { seen[i] = Text("ProgressLoader.ProgressTextView"); t.Wait(1f); }
				Assert.All(seen, s => Assert.StartsWith("Reconnecting to server....", s));
				// Three readings a second apart must all differ, so the text after the prefix
				// keeps changing while it is shown.
				Assert.Equal(3, seen.Distinct().Count());
			}
		}

		[Fact]
		public void LoginShowsTheServersRefusals()
		{
			using (var t = new TestGame())
			{
				t.Server(("createguestprofile.json", "{\"UserNameAlready\":\"true\",\"UserNameAlreadyMsg\":\"Name taken\",\"AlreadyPlaying\":false}"));
				t.Start();
				t.Wait(5f);
				t.Run("type LoginSceneScript.LogInUsername asha", "type LoginSceneScript.LogInPassWord secret", "press LoginSceneScript.Login");
				t.Wait(1f);
				Assert.True(Shows("Name taken"));
				t.Server(("createguestprofile.json", "{\"UserNameAlready\":\"false\",\"AlreadyPlaying\":true,\"LogoutMsg\":\"Playing elsewhere\"}"));
				// The typed fields are kept, so pressing again sends the same login against the
				// new reply.
				t.Run("press LoginSceneScript.Login");
				t.Wait(1f);
				Assert.True(Shows("Playing elsewhere"));
				Assert.Equal("login_scene", Game.Scene);
			}
		}

		[Fact]
		public void LoginErrorReplyTakesTheOverlayAwayAndSavesNoProfile()
		{
			using (var t = new TestGame())
			{
				t.Server();
				// The reply file is removed from the server folder after t.Server has set the
				// replies, so the login request meets no reply and takes the error path.
				File.Delete(Path.Combine(t.Dir, "server", "createguestprofile.json"));
				t.Start();
				t.Wait(5f);
				t.Run("type LoginSceneScript.LogInUsername asha", "type LoginSceneScript.LogInPassWord secret", "press LoginSceneScript.Login");
				t.Wait(1f);
				Assert.True(Sent("createguestprofile", "\"DoAction\":\"LoginUser\""));
				Assert.False(Game.Find("LoginOverlay").gameObject.activeSelf);
				Assert.Null(PlayerConfig.GetPlayerData());
				Assert.Equal("login_scene", Game.Scene);
			}
		}

		[Fact]
		public void SignUpValidatesItsFieldsThenCreatesTheProfileAndLoadsTheLobby()
		{
			using (var t = new TestGame())
			{
				t.Server();
				t.Start();
				t.Wait(5f);
				t.Run("press LoginSceneScript.Signup");
				Assert.True(Shows("Please Enter User Signup Data!"));
				t.Run("type LoginSceneScript.FirstNameText Asha", "type LoginSceneScript.LastnameText Rao", "type LoginSceneScript.UserNameText asha",
					"type LoginSceneScript.PassWordText secret", "press LoginSceneScript.Signup");
				// An empty form gives one message, and with everything but the email filled, the
				// missing email is reported next.
				Assert.True(Shows("Please Enter Email!"));
				t.Run("type LoginSceneScript.EmailText asha@example.com", "press LoginSceneScript.Signup");
				t.Wait(1f);
				Assert.True(Sent("createguestprofile", "\"Name\":\"Asha Rao\"") && Sent("createguestprofile", "\"DoAction\":\"CreateProfile\""));
				Assert.Equal("choose_scene", Game.Scene);
			}
		}

		[Fact]
		public void LoginScreenShowsTheSignUpBonusFromTheCommonData()
		{
			using (var t = new TestGame())
			{
				string common = Shipped("defaultuserdatanew.json");
				// The shipped common data is edited so that FacebookPoint 25000 must appear,
				// grouped as "25,000", in the sign-up bonus text.
				t.Server(("defaultuserdatanew.json", common.Replace("\"FacebookPoint\": \"10000\"", "\"FacebookPoint\": \"25000\"")));
				t.Start();
				t.Wait(5f);
				Assert.True(Shows("Get 25,000 Chips reward"));
			}
		}
	}
}
