/*
 * Runs the splash screen on TestGame's clock: the progress text reads loading at 0.5 s and
 * connecting by 2.1 s, and by about 5 s the splash has moved to the login scene, or to the lobby
 * scene when a profile was saved before Start.
 */
using System.Linq;
using AssemblyCSharp;
using Host;
using Xunit;

namespace Tests
{
	public class SplashTests
	{
		[Fact]
		public void SplashShowsItsProgressAndRoutesToLoginWithoutASavedProfile()
		{
			using (var t = new TestGame())
			{
				t.Server();
				t.Start();
				t.Wait(0.5f);
				Assert.Contains(Game.Texts(), s => s.Contains("Loading data and configuring."));
				t.Wait(1.6f);
				Assert.Contains(Game.Texts(), s => s.Contains("Connecting to server"));
				t.Wait(3f);
				Assert.Equal("login_scene", Game.Scene);
			}
		}

		[Fact]
		public void SplashRoutesToTheLobbyWhenAProfileIsSaved()
		{
			using (var t = new TestGame())
			{
				t.Server();
				PlayerConfig.SavePlayerData(new PlayerDataModel { UserID = "7", UserName = "Asha" });
				t.Start();
				t.Wait(5f);
				Assert.Equal("choose_scene", Game.Scene);
			}
		}
	}
}
