/*
 * Exercises the lobby's reward paths, each of which ends in a server RPC and usually in
 * BonusPopupScript showing coins. The paths are the daily bonus, the server's redeem offer, the
 * rewarded video with its one-hour lockout, the referral code and the slot bonus. Each test sets
 * the server replies, sometimes changing them between steps to give the reply that follows a
 * payout. It then enters the lobby and asserts on texts, saved player data and the exact requests
 * received. Sent compares whole request strings, so the user id and the JSON field order must
 * match exactly.
 */
using System.Linq;
using AssemblyCSharp;
using GoogleMobileAds.Api;
using Host;
using UnityEngine.UI;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #9: the lobby's rewards (daily bonus, redeem offer, rewarded video, referral code, slot bonus).</summary>
	public class RewardsTests
	{
		/// <summary>
		/// Exact match on the whole request string, unlike the partial match in the profile tests.
		/// </summary>
		static bool Sent(string request) => ServerStandIn.GameServer.Received.Contains(request);

		[Fact]
		public void DailyBonusIsRedeemedWhenDueThenCountsUpToTheSavedTotalElseTheCountdownShows()
		{
			using (var t = new TestGame())
			{
				// Moves the next-redeem time earlier, so the bonus is already due when the lobby
				// starts.
				t.Server(("getuserdatanew.json", Stub("getuserdatanew.json", "\"UpComingRedeemOn\": \"2026-12-13 12:00:00\"", "\"UpComingRedeemOn\": \"2026-12-13 09:00:00\"")));
				LobbyTests.EnterLobby(t);
				// A due bonus shows "Get Bonus" instead of a countdown, and it is redeemed at
				// once.
				Assert.Equal("Get Bonus", Text("ChooseGameSceneScript.BonusTimerText"));
				Assert.True(Sent("WebRpc redeembonus {\"UserId\":\"7\"}"));
				Assert.Equal(new[] { "1000", "1" }, new[] { Text("BonusPopupScript.BonusCoins"), Text("BonusPopupScript.BonusHammer") });
				// The server has paid the bonus: its next bonus time is hours away.
				t.Server(("getuserdatanew.json",
					Stub("getuserdatanew.json", "\"Points\": \"50000\", \"Hammer\": \"10\"", "\"Points\": \"51000\", \"Hammer\": \"11\"")));
				t.Run("press BonusPopupScript.CollectButton");
				// Right after Collect the coin text is between the old and the new total, so it
				// counts up rather than jumping.
				Assert.InRange(decimal.Parse(Text("ChooseGameSceneScript.UserCoin").Replace(",", "")), 50001m, 50999m);
				t.Wait(1f);
				Assert.Equal("51,000", Text("ChooseGameSceneScript.UserCoin"));
				Assert.Equal(new[] { "51000", "11" }, new[] { PlayerConfig.GetPlayerData().Score, PlayerConfig.GetPlayerData().Hammer });
				// A null text means the bonus popup is no longer shown after collecting.
				Assert.Null(Text("BonusPopupScript.BonusCoins"));
				// The new redeem time is one to two hours away, so a countdown appears.
				Assert.Matches(@"^0[12]:\d\d:\d\d$", Text("ChooseGameSceneScript.BonusTimerText"));
			}
		}

		[Fact]
		public void TheServersRedeemOfferShowsInTheOfferPopup()
		{
			using (var t = new TestGame())
			{
				t.Server(("getuserdatanew.json", Stub("getuserdatanew.json", "\"redeemoffer\": []",
					"\"redeemoffer\": [ { \"OfferId\": \"3\", \"OfferCoins\": \"2000\", \"OfferHammer\": \"2\", \"OfferMessage\": \"Festival gift\" } ]")));
				LobbyTests.EnterLobby(t);
				Assert.Equal(new[] { "Festival gift", "2000", "2" },
					new[] { Text("GiftPopupScript.OfferMessage"), Text("GiftPopupScript.OfferCoins"), Text("GiftPopupScript.OfferHammer") });
			}
		}

		[Fact]
		public void RewardedVideoRedeemsItsBonusThenCountsDownTheHour()
		{
			using (var t = new TestGame())
			{
				t.Server();
				LobbyTests.EnterLobby(t);
				// "Play" marks a video that may be watched now.
				Assert.Equal("Play", Text("AddMobScript.TimerText"));
				t.Run("press AddMobScript.video");
				t.Wait(0.5f);
				Assert.True(Sent("WebRpc redeemvideobonus {\"UserId\":\"7\"}"));
				Assert.Equal("500", Text("BonusPopupScript.BonusCoins"));
				// After the reward, the timer counts down from one hour.
				Assert.Matches(@"^00:59:\d\d$", Text("AddMobScript.TimerText"));
				t.Run("press AddMobScript.video");
				t.Wait(0.5f);
				// A second press during the countdown neither redeems again nor shows another
				// video.
				Assert.Single(ServerStandIn.GameServer.Received, r => r.StartsWith("WebRpc redeemvideobonus"));
				Assert.Single(t.Log.Split('\n'), l => l.StartsWith("GoogleMobileAds: show rewarded video"));
			}
		}

		[Fact]
		public void ARewardedVideoClosedBeforeItsRewardStillCountsDownTheHour()
		{
			using (var t = new TestGame())
			{
				t.Server();
				LobbyTests.EnterLobby(t);
				// The player closes the ad early: no reward reaches the lobby.
				RewardBasedVideoAd.Instance.OnAdRewarded -= ((AddMobScript)Game.Find("AddMobScript")).HandleRewardBasedVideoRewarded;
				t.Run("press AddMobScript.video");
				t.Wait(0.5f);
				// Without a reward, no redeem is sent, but the one-hour lockout starts all the
				// same.
				Assert.DoesNotContain(ServerStandIn.GameServer.Received, r => r.StartsWith("WebRpc redeemvideobonus"));
				Assert.Matches(@"^00:59:\d\d$", Text("AddMobScript.TimerText"));
				t.Run("press AddMobScript.video");
				t.Wait(0.5f);
				Assert.Single(t.Log.Split('\n'), l => l.StartsWith("GoogleMobileAds: show rewarded video"));
			}
		}

		[Fact]
		public void ReferralCodeIsSharedAndATypedCodeIsRedeemedWithTheRepliesStatus()
		{
			using (var t = new TestGame())
			{
				t.Server();
				LobbyTests.EnterLobby(t);
				var player = PlayerConfig.GetPlayerData();
				// Saving the referral URL into the player data is what the share button reads.
				player.RefferalUrl = "https://play.example/teenpatti?ref=ASHA7";
				PlayerConfig.SavePlayerData(player);
				// Submitting with no code typed only shows a message and sends nothing.
				t.Run("press ChooseGameSceneScript.FreeBounsButton", "press InvitePopup.ShareButton", "press InvitePopup.EnterCodeButton", "press EnterCodepopupScript.SubmitButton");
				Assert.Contains("NativeShare: would share a screenshot with text: https://play.example/teenpatti?ref=ASHA7", t.Log);
				Assert.Equal("Please enter a referral code", Text("EnterCodepopupScript.MessageText"));
				Assert.DoesNotContain(ServerStandIn.GameServer.Received, r => r.StartsWith("WebRpc redeemreferral"));
				// Each status from the reply is shown as given. The null check at the start of
				// each round proves that the first two statuses opened no bonus popup.
				foreach (var status in new[] { "Invalid Referral Code", "Already Redeemed", "Redeemed" })
				{
					Assert.Null(Text("BonusPopupScript.BonusCoins"));
					t.Server(("redeemreferral.json", "{ \"Status\": \"" + status +
						"\", \"OfferCoins\": \"5000\", \"OfferHammer\": \"5\", \"TotalCoins\": \"55000\", \"TotalHammer\": \"15\" }"));
					t.Run("type EnterCodepopupScript.CodeInput RAVI7", "press EnterCodepopupScript.SubmitButton");
					t.Wait(0.5f);
					Assert.Equal(status, Text("EnterCodepopupScript.MessageText"));
				}
				Assert.True(Sent("WebRpc redeemreferral {\"UserId\":\"7\",\"ReferralCode\":\"RAVI7\"}"));
				// Only the "Redeemed" reply opened the bonus popup, with the offer's 5000 coins.
				Assert.Equal("5000", Text("BonusPopupScript.BonusCoins"));
			}
		}

		[Fact]
		public void SlotBonusShowsTheRepliesCardsAndPrizeAndCollectingSendsTheNewChips()
		{
			using (var t = new TestGame())
			{
				t.Server();
				LobbyTests.EnterLobby(t);
				t.Run("press ChooseGameSceneScript.Play_SlotGame");
				t.Wait(0.5f);
				// The slot shows the reply's cards in order, on SlotController's cells.
				Assert.Equal(new[] { "2_14", "1_14", "3_14" }, SlotController.ins.tempCells.Select(c => c.GetComponent<Image>().sprite.name));
				Assert.Equal("2500", Text("SlotController.prizeText"));
				t.Run("call ChooseGameSceneScript.SLotCollectChips");
				// The chips sent are 50,000 + 2,500 = 52,500, the old total plus the prize.
				Assert.True(Sent("WebRpc UpdatePoints {\"UserId\":\"7\",\"Points\":\"52500\",\"Method\":\"SlotGame\"}"));
				// Collecting saves the new total and sets the pending prize back to 0.
				Assert.Equal(new[] { "52500", "0" }, new[] { PlayerConfig.GetPlayerData().Score, SlotController.ins.prizeMoney });
			}
		}
	}
}
