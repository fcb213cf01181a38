/*
 * Plays Hi-Lo in the lobby and in its own scene, the lobby's scratch card and the tap-card scene,
 * all with chosen random numbers. Deal swaps the engine's static random source for a Deck that
 * hands out queued numbers first, which Hi-Lo reads in pairs of suit and rank. Dispose, which
 * xUnit calls after each test, puts a fresh System.Random back. Chips, diamonds and messages are
 * read from each game's script through Script, and point and hammer updates from the recorded web
 * RPCs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using Host;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #16: Hi-Lo in the lobby and in its own scene, the lobby's scratch card and the tap-card scene.</summary>
	public class MiniGameTests : IDisposable
	{
		static readonly FieldInfo Rng = typeof(UnityEngine.Random).GetField("rng", BindingFlags.NonPublic | BindingFlags.Static);

		/// <summary>The engine's random numbers for a test: these first (cards are suit, rank), then random ones.</summary>
		sealed class Deck : System.Random
		{
			readonly Queue<int> next;
			public Deck(int[] numbers) { next = new Queue<int>(numbers); }
			/// <summary>
			/// Queued numbers are returned as they stand, without checking them against minValue
			/// and maxValue; once the queue is empty, the range is honoured again.
			/// </summary>
			public override int Next(int minValue, int maxValue) => next.Count > 0 ? next.Dequeue() : base.Next(minValue, maxValue);
		}

		static void Deal(params int[] numbers) => Rng.SetValue(null, new Deck(numbers));

		public void Dispose() => Rng.SetValue(null, new System.Random());

		static T Script<T>() where T : UnityEngine.Component => (T)Game.Find(typeof(T).Name);


		/// <summary>
		/// Builds a getuserdatanew reply with the Hammer count changed, for EnterLobby; the diamond
		/// count shown in Hi-Lo follows it.
		/// </summary>
		static (string, string) Hammer(string hammer) => ("getuserdatanew.json", Stub("getuserdatanew.json", "\"Hammer\": \"10\"", "\"Hammer\": \"" + hammer + "\""));

		static void OpenHiLo(TestGame t)
		{
			t.Run("press ChooseGameSceneScript.Play_Hi_low");
			t.Wait(0.2f);
		}

		static void Bet(TestGame t, string bet, string scriptName = "UiManagerHiLo")
		{
			t.Run("type " + scriptName + ".inputBet " + bet, "press " + scriptName + ".submit");
			t.Wait(0.2f);
		}

		[Fact]
		public void HiLoInTheLobbyPaysTheBetTimesTheTurnsWonAndSendsTheNewChipsAndDiamonds()
		{
			using (var t = new TestGame())
			{
				// 2 of spades, then 3 to 9 guessed higher (the 2 drawn again, and then a 3 like the face-up one, are
				// redrawn); next round a 10, then a 5 guessed higher
				Deal(0, 2, 1, 3, 0, 2, 2, 3, 2, 4, 3, 5, 0, 6, 1, 7, 2, 8, 3, 9, 0, 10, 1, 5);
				LobbyTests.EnterLobby(t);
				OpenHiLo(t);
				var hiLo = Script<UiManagerHiLo>();
				Bet(t, "1000");
				// A bet of 1000 takes the chips from 50000 to 49000 and one diamond from 10 to 9,
				// and the prize shown is 7000, the bet times seven turns.
				Assert.Equal(new[] { "49000", "9", "7000 Chips" }, new[] { hiLo.totalCoins.text, hiLo.diamonds.text, hiLo.winingPrize.text });
				for (int turn = 1; turn <= 7; turn++)
				{
					t.Run("press UiManagerHiLo.up");
					t.Wait(3.2f);
				}
				t.Wait(2f);
				// Seven won turns pay 7 × 1000 on top of the 49000 left after the bet, giving
				// 56000; the stake itself is not handed back.
				Assert.Equal("56000", hiLo.totalCoins.text);
				Assert.True(Sent("WebRpc UpdatePoints {\"UserId\":\"7\",\"Points\":\"56000\",\"Method\":\"\"}"));
				Assert.True(Sent("WebRpc UpdateHammer {\"UserId\":\"7\",\"Hammer\":\"9\"}"));

				Bet(t, "1000");
				t.Run("press UiManagerHiLo.up");
				t.Wait(2f);
				// The 5 after the 10 loses the up guess, so only the bet is gone: 56000 − 1000 =
				// 55000, and a second diamond is spent.
				Assert.Equal("Sorry You Lost...", hiLo.resultText.text);
				Assert.True(Sent("WebRpc UpdatePoints {\"UserId\":\"7\",\"Points\":\"55000\",\"Method\":\"\"}"));
				Assert.True(Sent("WebRpc UpdateHammer {\"UserId\":\"7\",\"Hammer\":\"8\"}"));
			}
		}

		[Fact]
		public void HiLoInTheLobbyRefusesABetOutsideTheRangeBeyondTheChipsOrWithoutADiamond()
		{
			using (var t = new TestGame())
			{
				Deal(0, 10, 1, 5);
				LobbyTests.EnterLobby(t, Hammer("1"));
				OpenHiLo(t);
				var hiLo = Script<UiManagerHiLo>();
				// Bets of 500 and 200001 fall outside the accepted range and open the validation
				// popup, which ok closes.
				Bet(t, "500");
				Assert.True(hiLo.onSubmitValidation.activeSelf);
				t.Run("press UiManagerHiLo.ok");
				Bet(t, "200001");
				Assert.True(hiLo.onSubmitValidation.activeSelf);
				t.Run("press UiManagerHiLo.ok");
				// 60000 is within the range but above the 50000 chips, so it brings only a log
				// line, no popup, and nothing is taken.
				Bet(t, "60000");
				Assert.Contains("bet amount greater than number of available coins...", t.Log);
				Assert.False(hiLo.onSubmitValidation.activeSelf);
				Assert.Equal(new[] { "50000", "1" }, new[] { hiLo.totalCoins.text, hiLo.diamonds.text });

				Bet(t, "1000");
				t.Run("press UiManagerHiLo.up");
				t.Wait(5f);
				// The lost round spent the only diamond, so this bet is refused with the popup,
				// and the totals stay at 49000 and 0.
				Bet(t, "1000");
				Assert.True(hiLo.onSubmitValidation.activeSelf);
				Assert.Equal(new[] { "49000", "0" }, new[] { hiLo.totalCoins.text, hiLo.diamonds.text });
			}
		}

		[Fact]
		public void HiLoSceneDrawsTheCardsAndJudgesEachGuess()
		{
			using (var t = new TestGame())
			{
				// a 9, then a 5 guessed lower, a 7 guessed higher (than the 5; the 5 drawn again is redrawn), then a 3 guessed higher
				Deal(0, 9, 1, 5, 1, 5, 2, 7, 3, 3);
				LobbyTests.EnterLobby(t);
				t.Run("call SceneManagers.openHilow");
				Assert.Equal("hilow_scene", Game.Scene);
				var hiLo = Script<HiLowManager>();
				// A bet above the 50000 chips leaves the total untouched; the 2000 bet below is
				// taken and shows the 9 of suit 0 as "0_9".
				Bet(t, "60000", "HiLowManager");
				Assert.Equal("50000", hiLo.totalCoins.text);
				Bet(t, "2000", "HiLowManager");
				Assert.Equal(new[] { "48000", "0_9" }, new[] { hiLo.totalCoins.text, hiLo.cardCurrent.sprite.name });
				t.Run("press HiLowManager.down");
				t.Wait(1f);
				Assert.Equal("1", hiLo._handsWon.text);
				t.Run("press HiLowManager.up");
				t.Wait(1f);
				Assert.Equal(new[] { "2", "2_7" }, new[] { hiLo._handsWon.text, hiLo.cardCurrent.sprite.name });
				t.Run("press HiLowManager.up");
				t.Wait(1f);
				// The 3 loses the up guess against the 7, which resets hands won and hides the
				// bet.
				Assert.Equal("0", hiLo._handsWon.text);
				Assert.False(hiLo.yourBet.gameObject.activeSelf);
				// the arrows wait for the next bet
				t.Run("press HiLowManager.up");
				t.Wait(1f);
				Assert.DoesNotContain("Exception", t.Log);
				// seven lower cards in a row pay the bet seven times
				Deal(0, 9, 0, 8, 0, 7, 0, 6, 0, 5, 0, 4, 0, 3, 0, 2);
				Bet(t, "2000", "HiLowManager");
				for (int i = 0; i < 7; i++) { t.Run("press HiLowManager.down"); t.Wait(1f); }
				// The new 2000 bet leaves 46000, and 7 × 2000 = 14000 on top gives 60000.
				Assert.Equal(new[] { "7", "60000" }, new[] { hiLo._handsWon.text, hiLo.totalCoins.text });
			}
		}

		[Fact]
		public void HiLoDeckManagerBuildsTheFiftyTwoCards()
		{
			// no scene makes one (its constructor is private), so the test does
			var deck = ((DeckManager)Activator.CreateInstance(typeof(DeckManager), true)).deck;
			// Only the first and last cards are checked: suit 0 rank 2 and suit 3 rank 14, with 52
			// cards in all.
			Assert.Equal(new object[] { 52, "0_2", "3_14" }, new object[] { deck.Count, ((HiLowCardProperty)deck[0]).resourceName, ((HiLowCardProperty)deck[51]).resourceName });
		}

		[Fact]
		public void ScratchCardFromTheLobbyAddsTheRevealedChipsOrShowsTheMessage()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t);
				t.Run("press ChooseGameSceneScript.Play_ScratchGame");
				t.Wait(0.5f);
				var scratch = Script<ScratchGameManager>();
				Assert.True(Sent("WebRpc scratchcards {\"UserId\":\"7\"}"));
				Assert.Equal("50000", scratch.chipsText.text);
				t.Run("drag DetectCard[2]");
				// The card at index 2 reveals 10000, so 50000 becomes 60000, and the update is
				// sent with Method ScratchCard.
				Assert.Equal(new[] { "You have win 10000", "60000" }, new[] { scratch.messageText.text, scratch.chipsText.text });
				Assert.True(Sent("WebRpc UpdatePoints {\"UserId\":\"7\",\"Points\":\"60000\",\"Method\":\"ScratchCard\"}"));
				t.Run("drag DetectCard[1]");
				Assert.Equal(new[] { "Better luck next time", "60000" }, new[] { scratch.messageText.text, scratch.chipsText.text });
				Assert.Single(UnityEngine.EngineHost.Objects, o => o.activeInHierarchy && o.GetComponent<DetectCard>() != null);
			}
		}

		[Fact]
		public void ScratchCardTellsWhenTheServerSaysItCannotBePlayed()
		{
			using (var t = new TestGame())
			{
				LobbyTests.EnterLobby(t, ("scratchcards.json", "{ \"method\": \"scratchcards\", \"CanPlay\": false, \"cards\": [] }"));
				t.Run("press ChooseGameSceneScript.Play_ScratchGame");
				t.Wait(0.5f);
				Assert.Equal("You can't play the scratch card now", Script<ScratchGameManager>().messageText.text);
			}
		}

		[Fact]
		public void TapCardSceneTakesTwoDiamondsAndADoubleTapRevealsThePrize()
		{
			using (var t = new TestGame())
			{
				// These five numbers are drawn in order; the fourth, 400, is the prize that card 3
				// shows below.
				Deal(100, 200, 300, 400, 500);
				LobbyTests.EnterLobby(t);
				t.Run("call SceneManagers.tapCard");
				Assert.Equal("tapcard_scene", Game.Scene);
				var ui = Script<UiManagerScratch>();
				t.Run("call TouchManager.onTapCard 3", "call TouchManager.onTapCard 3");
				Assert.False(ui.resultCards[3].gameObject.activeSelf);
				t.Run("press UiManagerScratch.playNow");
				// playNow takes two diamonds, from 10 to 8; taps before it reveal nothing.
				Assert.Equal("8", ui.diamonds.text);
				// A tap followed by another one a second later is not a double tap; the two taps
				// in one Run below are.
				t.Run("call TouchManager.onTapCard 3");
				t.Wait(1f);
				t.Run("call TouchManager.onTapCard 3", "call TouchManager.onTapCard 3");
				t.Wait(1f);
				Assert.True(ui.resultCards[3].gameObject.activeSelf);
				Assert.Equal("400 Chips", ui.resultCoins[3].text);
				t.Wait(10f);
				// After the wait, the 400 prize is added: 50000 + 400 = 50400.
				Assert.Equal("50400", ui.coins.text);
				t.Run("call UiManagerScratch.onPressClose");
				Assert.Equal("splash_scene", Game.Scene);
			}
		}
	}
}
