/*
 * Covers settings switches and their saved values, logout, rate us, lobby message popups, pushes,
 * the login screen's panels and reconnecting. EnterLobby saves a profile before each start, so the
 * splash goes straight to the lobby. EnterTable takes the player from the lobby into the game
 * scene. Several tests restart with t.Start to show that values saved through PlayerConfig are
 * read back. Log positions are taken before a step, so only output written after it is examined.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using Host;
using UnityEngine;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #15: settings, logout, rate us, the lobby's message popups, pushes, the login screen's panels, reconnect.</summary>
	public class SettingsTests
	{
		/// <summary>
		/// Finds the component whose object is named after its type, and fails on a cast if another
		/// type is found.
		/// </summary>
		static T Get<T>() where T : Component => (T)Game.Find(typeof(T).Name);

		static string Sprite(UnityEngine.UI.Button button) => button.image.sprite.name;

		/// <summary>Starts with a saved guest profile, so the splash goes straight to the lobby.</summary>
		static void EnterLobby(TestGame t, string isGuest = "true")
		{
			// The saved user id is 7, while the server's user data gives 1001, which the settings
			// show.
			PlayerConfig.SavePlayerData(new PlayerDataModel { UserID = "7", UserName = "Asha", SessionKey = "s-7", IsGuest = isGuest });
			t.Start();
			t.Wait(5f);
			Assert.Equal("choose_scene", Game.Scene);
		}

		static void EnterTable(TestGame t)
		{
			t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
			t.Wait(8f);
			Assert.Equal("TeenPattiGamePlay", Game.Scene);
		}

		[Fact]
		public void SettingsSwitchesFlipTheirPicturesAreSavedAndReadBackOnTheNextStart()
		{
			using (var t = new TestGame())
			{
				t.Server();
				EnterLobby(t);
				t.Run("press ChooseGameSceneScript.SettingButton");
				var settings = Get<SettingsPopup>();
				Assert.True(Shows("Player ID = 1001")); // the id the server's user data gives
				// For a guest only the guest logout button is visible.
				Assert.Equal(new[] { true, false }, new[] { settings.btnGuestLogOut.gameObject.activeSelf, settings.btnFacebookLogOut.gameObject.activeSelf });
				Assert.Equal(new[] { "notification2", "notification2" }, new[] { Sprite(settings.btnSound), Sprite(settings.btnVibrate) });
				t.Run("press SettingsPopup.btnSound", "press SettingsPopup.btnVibrate", "press SettingsPopup.btnNotification");
				Assert.Equal(new[] { "SettingsPopup.sprite_Off", "SettingsPopup.sprite_Off", "SettingsPopup.sprite_Off" },
					new[] { Sprite(settings.btnSound), Sprite(settings.btnVibrate), Sprite(settings.btnNotification) });
				// All three switches were turned off and saved as 0.
				Assert.Equal(new[] { 0, 0, 0 }, new[] { PlayerConfig.GetSoundata(), PlayerConfig.GetVibrationData(), PlayerConfig.GetNotificationdata() });
				t.Run("press SettingsPopup.btnAboutUs");
				// About replaces the settings popup.
				Assert.True(Get<AboutUsPopup>().gameObject.activeSelf && !settings.gameObject.activeSelf);
				t.Run("press AboutUsPopup.btnClose", "press ChooseGameSceneScript.SettingButton", "press SettingsPopup.btnSupport");
				Assert.True(Get<SupportPopup>().gameObject.activeSelf && !Get<AboutUsPopup>().gameObject.activeSelf);
				t.Run("press SupportPopup.btnClose");
				// Closing Support also hides the shared overlay.
				Assert.False(Get<ChoosePopScript>().gameObject.activeSelf);

				// Changing IsGuest before the restart switches which logout button the settings
				// show.
				var profile = PlayerConfig.GetPlayerData();
				profile.IsGuest = "false";
				PlayerConfig.SavePlayerData(profile);
				t.Start();
				t.Wait(5f);
				t.Run("press ChooseGameSceneScript.SettingButton", "press SettingsPopup.btnNotification");
				settings = Get<SettingsPopup>();
				Assert.Equal(new[] { false, true }, new[] { settings.btnGuestLogOut.gameObject.activeSelf, settings.btnFacebookLogOut.gameObject.activeSelf });
				// After the restart the saved off states show as notification1. Pressing
				// notification turns it back on.
				Assert.Equal(new[] { "notification1", "notification1", "SettingsPopup.sprite_On" },
					new[] { Sprite(settings.btnSound), Sprite(settings.btnVibrate), Sprite(settings.btnNotification) });
				Assert.Equal(1, PlayerConfig.GetNotificationdata());
			}
		}

		[Fact]
		public void AboutOpensFromTheSettingsAfterAnotherPopupClosedTheOverlayInTheLobbyAndAtTheTable()
		{
			using (var t = new TestGame())
			{
				t.Server();
				EnterLobby(t);
				t.Run("press ChooseGameSceneScript.SettingButton", "press ChooseGameSceneScript.FreeBounsButton", "press InvitePopup.btnClose", "press SettingsPopup.btnAboutUs");
				// About still shows the overlay, although closing the invite popup had hidden it.
				Assert.True(Get<AboutUsPopup>().gameObject.activeSelf && Get<ChoosePopScript>().gameObject.activeSelf);
				t.Run("press AboutUsPopup.btnClose");
				EnterTable(t);
				t.Run("press TeenPattiSceneScript.SettingButton", "press TeenPattiSceneScript.ChatButton", "call QuichChat.HidePopup", "press SettingsPopup.btnAboutUs");
				// At the table the overlay is PopupHandler, and it must also return after the
				// quick chat closed it.
				Assert.True(Get<AboutUsPopup>().gameObject.activeSelf && Get<PopupHandler>().gameObject.activeSelf);
			}
		}

		/// <summary>Issue #20: the sounds and the vibration (printed by the engine stand-in) follow the switches, also after a new start.</summary>
		[Fact]
		public void SoundsAndVibrationPlayOnlyWhileTheirSwitchesAreOn()
		{
			using (var t = new TestGame())
			{
				t.Server();
				EnterLobby(t);
				EnterTable(t);
				t.Wait(12f);
				// The player's turn comes within the twelve seconds and vibrates.
				Assert.Contains("[vibrate]", t.Log); // the player's turn
				t.Run("press TeenPattiSceneScript.SettingButton");
				// Only log lines written after this point are checked.
				int start = t.Log.Length;
				t.Run("press SettingsPopup.btnSound", "press SettingsPopup.btnVibrate");
				// The one sound is the click of the sound press, made while sound was still on.
				// The vibrate press then makes no sound and no vibration.
				Assert.Equal("[sound] click", t.Log.Substring(start).Split('\n').Select(l => l.Trim()).Single(l => l.StartsWith("[sound]") || l == "[vibrate]"));
				t.Start();
				t.Wait(5f);
				start = t.Log.Length;
				// Passing through settings toggles only notification, while sound and vibrate keep
				// their saved off state.
				t.Run("press ChooseGameSceneScript.SettingButton", "press SettingsPopup.btnNotification");
				EnterTable(t);
				t.Wait(12f);
				// After the restart a whole turn passes with no sound and no vibration, so the
				// saved switches were read back.
				Assert.DoesNotContain("[sound]", t.Log.Substring(start));
				Assert.DoesNotContain("[vibrate]", t.Log.Substring(start));
			}
		}

		[Fact]
		public void LogoutFromSettingsSendsUserlogoutClearsTheSavedDataAndLoadsLogin()
		{
			using (var t = new TestGame())
			{
				t.Server();
				EnterLobby(t);
				t.Run("press ChooseGameSceneScript.SettingButton", "press SettingsPopup.btnGuestLogOut");
				t.Wait(1f);
				Assert.True(Sent("WebRpc userlogout {\"UserId\":\"7\"}"));
				// Logout removes the saved player data entirely.
				Assert.Null(PlayerConfig.GetPlayerData());
				Assert.Equal("login_scene", Game.Scene);
			}
		}

		[Fact]
		public void RateUsOpensTheStorePageOfThePlatform()
		{
			using (var t = new TestGame())
			{
				t.Server();
				EnterLobby(t);
				t.Run("press ChooseGameSceneScript.SettingButton", "press SettingsPopup.btnRateus");
				Assert.Contains("OpenURL: market://details?id=", t.Log);
			}
		}

		[Fact]
		public void LobbyPopupsShowWhenTheCodeAsksAndClose()
		{
			using (var t = new TestGame())
			{
				// Edits two fields: the chips drop to 100, and the account comes back inactive
				// with the message "Account blocked".
				t.Server(("getuserdatanew.json", Stub("getuserdatanew.json", "\"Points\": \"50000\", \"Hammer\": \"10\", \"Method\": \"GetScore\"", "\"Points\": \"100\", \"Hammer\": \"10\", \"Method\": \"GetScore\"")
					.Replace("\"IsActive\": \"true\", \"IsSessionKey\": \"1\", \"StatusMessage\": \"\"", "\"IsActive\": \"false\", \"IsSessionKey\": \"1\", \"StatusMessage\": \"Account blocked\"")));
				// Marks bots as unavailable, which makes the lobby show its notice at start.
				PlayerConfig.SaveBotAvailabilioty(1);
				// The kicked flag makes the lobby open its force-exit popup. Hiding that popup
				// clears the flag.
				GameController.IsKickedPlayerByTimeOut = true;
				EnterLobby(t);
				var lobby = Get<ChooseGameSceneScript>();
				Assert.True(lobby.ForceExitPopup.activeSelf && Get<BotNotAvailablePopupScript>().gameObject.activeSelf);
				t.Run("call ChooseGameSceneScript.hideExitPopup", "press BotNotAvailablePopupScript.btnClose");
				Assert.False(lobby.ForceExitPopup.activeSelf || Get<BotNotAvailablePopupScript>().gameObject.activeSelf || GameController.IsKickedPlayerByTimeOut);
				t.Wait(5f);
				// The block popup appears only after the user data reply has arrived.
				Assert.True(Shows("Account blocked"));
				t.Run("press BlockPopupScript.btnClose");
				Assert.False(Shows("Account blocked"));
				t.Run("call ChooseGameSceneScript.ShowPrivateTablePopup");
				// With 100 chips the private-table popup refuses with the chips message.
				Assert.True(Shows("You don't have enough chips to play game. Please buy some chips"));
				t.Run("press MessagePopupScript.btnClose");
				Assert.False(Shows("You don't have enough chips to play game. Please buy some chips"));
				t.Run("call ChooseGameSceneScript.ShowCommingSoonPopupPopup");
				Assert.True(Get<ComingSoonScript>().gameObject.activeSelf);
				t.Run("press ComingSoonScript.OK");
				// Closing the coming-soon popup also hides the overlay.
				Assert.False(Get<ComingSoonScript>().gameObject.activeSelf || Get<ChoosePopScript>().gameObject.activeSelf);
			}
		}

		[Fact]
		public void PushesRefreshTheDataFetchTheCountAndReachTheTable()
		{
			using (var t = new TestGame())
			{
				t.Server();
				EnterLobby(t);
				var received = ServerStandIn.GameServer.Received;
				int sent = received.Count;
				// A push without data sends nothing.
				t.Run("push Hello");
				Assert.Equal(sent, received.Count);
				// A refresh push fetches the user data again. The comparison uses StartsWith
				// because the request has more fields after the user id.
				t.Run("push Refresh {\"logout\":\"true\"}");
				Assert.StartsWith("WebRpc getuserdatanew {\"UserId\":\"7\"", received[sent]);
				sent = received.Count;
				t.Run("push Count {\"Notification\":\"true\"}");
				Assert.Equal("WebRpc buddycount {\"UserId\":\"7\",\"Action\":\"playerCount\"}", received[sent]);
				EnterTable(t);
				// A buddy-join push at the table shows its title as a message.
				t.Run("push Ravi joined your table {\"Buddyjoin\":\"true\"}");
				Assert.True(Shows("Ravi joined your table"));
				// A gift push sets the receiver's chips to ToUserCoin, both on the table and in
				// the saved data.
				t.Run("push Gift {\"BuddyGift\":{\"FromUserId\":\"9\",\"ToUserId\":\"7\",\"FromUserCoin\":\"1000\",\"ToUserCoin\":\"60000\"}}");
				Assert.Equal("60,000", Get<MyPlayerController>().PlayerScore.text);
				Assert.Equal("60000", PlayerConfig.GetPlayerData().Score);
			}
		}

		[Fact]
		public void LanguageChoiceSwitchesThePanelsAndTheLoginAndSignUpPopupsOpenAndClose()
		{
			using (var t = new TestGame())
			{
				t.Server();
				t.Start();
				t.Wait(5f);
				var screen = Get<GlobalTeenpattidemo>();
				// The login screen starts with the language choice, and its buttons are hidden.
				Assert.Equal(new[] { true, false }, new[] { screen.LangContainer.activeSelf, screen.buttonContaioner.activeSelf });
				t.Run("press GlobalTeenpattidemo.Hindi");
				Assert.Equal(new[] { false, true }, new[] { screen.LangContainer.activeSelf, screen.buttonContaioner.activeSelf });
				t.Run("press GlobalTeenpattidemo.Guest");
				Assert.True(screen.Login.activeSelf);
				t.Run("press GlobalTeenpattidemo.SignUpbtn");
				Assert.Equal(new[] { false, true }, new[] { screen.Login.activeSelf, screen.SignUp.activeSelf });
				// Closing the sign-up popup, opening the login popup and closing it again must
				// leave both hidden.
				t.Run("call SignupPopup.HidePopup", "press GlobalTeenpattidemo.Guest", "call GlobalTeenpattidemo.HideLoginpoup");
				Assert.False(screen.Login.activeSelf || screen.SignUp.activeSelf);
			}
		}

		[Fact]
		public void AfterADropTheReconnectPopupShowsUntilReconnectIsBackInTheLobbyAndAtATable()
		{
			using (var t = new TestGame())
			{
				t.Server();
				EnterLobby(t);
				// Counts connect attempts in the whole log, so the difference from before gives
				// the attempts made since the drop.
				Func<int> tries = () => t.Log.Split('\n').Count(l => l.Contains("ConnectUsingSettings"));
				int before = tries();
				// With its argument the drop outlasts the first attempt. The popup is still up
				// after 4.5 seconds, and more than one attempt is logged.
				t.Run("disconnect 5");
				t.Wait(0.5f);
				Assert.True(Get<ReconnectPopup>().gameObject.activeSelf);
				t.Wait(4f);
				Assert.True(Get<ReconnectPopup>().gameObject.activeSelf);
				t.Wait(6f);
				Assert.True(PhotonNetwork.connectedAndReady);
				Assert.False(Get<ReconnectPopup>().gameObject.activeSelf);
				Assert.True(tries() - before > 1);

				EnterTable(t);
				t.Run("disconnect");
				t.Wait(0.5f);
				// A drop at a table returns the player to the lobby, with the reconnect popup
				// shown there.
				Assert.Equal("choose_scene", Game.Scene);
				Assert.True(Get<ReconnectPopup>().gameObject.activeSelf);
				t.Wait(5f);
				Assert.True(PhotonNetwork.connectedAndReady);
				Assert.False(Get<ReconnectPopup>().gameObject.activeSelf);
			}
		}
	}
}
