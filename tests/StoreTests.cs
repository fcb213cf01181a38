/*
 * Exercises the store against the server's plan files: each test enters the lobby, presses a
 * button, lets TestGame's clock run and reads the visible plan rows through Prices. Purchases go
 * through UnityPurchasing, whose static Paid flag decides whether billing issues a receipt. The
 * server credits chips only for a paid receipt, so unpaid and hand-written purchases leave the
 * starting 50000 chips alone, while a paid one takes its chips and hammers from the reply.
 */
using System.Linq;
using AssemblyCSharp;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Tests.TestGame;

namespace Tests
{
	/// <summary>Issue #10: the store's plan lists, the special offer, purchases through the billing stand-in, the VIP bank and bank popups.</summary>
	public class StoreTests
	{
		/// <summary>The prices of the plan rows a list of type T shows.</summary>
		static string[] Prices<T>() where T : Component =>
			EngineHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BuySpecialOffer>())
				.Where(r => r != null && r.transform.parent.GetComponent<T>() != null).Select(r => r.Price.text).ToArray();

		[Fact]
		public void StoreAsksForThePlansAndListsTheNormalAndVipOnesInItsTabs()
		{
			using (var t = new TestGame())
			{
				t.Server();
				LobbyTests.EnterLobby(t);
				// The first press asks the server for the plan list with the app version and
				// platform, and the normal tab shows its two rows.
				t.Run("press ChooseGameSceneScript.BuyCoin");
				t.Wait(0.5f);
				Assert.Contains("WebRpc getplanlist {\"CurrentVersion\":\"1.0\",\"PlanFor\":\"Android\"}", ServerStandIn.GameServer.Received);
				Assert.Equal(new[] { "Rs. 99", "Rs. 399" }, Prices<BuyListScript>());
				// The diamond tab hides the normal rows, so Prices<BuyListScript> comes back empty
				// while the VIP list shows its one plan.
				t.Run("press BuyPopup.DiamondBtn");
				Assert.Equal(new[] { "Rs. 999" }, Prices<VipBuyListScript>());
				Assert.Empty(Prices<BuyListScript>());
			}
		}

		[Fact]
		public void SpecialOfferBoughtUnpaidShowsTheFailureAndCreditsNothing()
		{
			using (var t = new TestGame())
			{
				t.Server();
				LobbyTests.EnterLobby(t);
				t.Run("press ChooseGameSceneScript.SpecialOffer");
				t.Wait(0.5f);
				// The offer shows its price and its old and new chip counts from the server's
				// special plan list.
				Assert.Equal(new[] { "Rs. 149", "200000", "400000" }, new[] { Text("BuySpecialOffer.Price"), Text("BuySpecialOffer.OldChip"), Text("BuySpecialOffer.NewChip") });
				t.Run("press BuySpecialOffer[0].Button");
				t.Wait(0.5f);
				// With Paid unset, billing reports the product unpaid and the popup says so, yet
				// the purchase still reaches the server with an empty receipt; the server refuses
				// it, the profile keeps 50000 chips and no IAP record is saved.
				Assert.Contains("Billing: offer_400k not paid", t.Log);
				Assert.Equal("Please download original APK from Play Store", Text("MessagePopupScript.Message"));
				Assert.Contains("WebRpc planpurchase {\"UserId\":\"7\",\"PlanId\":\"21\",\"Receipt\":\"\"}", ServerStandIn.GameServer.Received);
				Assert.Contains("refused: no paid receipt for planpurchase", t.Log);
				Assert.Equal("50000", PlayerConfig.GetPlayerData().Score);
				Assert.Null(PlayerConfig.GetIAPData());
			}
		}

		[Fact]
		public void ThreeOfferedPlansTakeTwoRowsOfTheOfferList()
		{
			using (var t = new TestGame())
			{
				// Takes the third line of the shipped plan list as one plan's JSON and repeats it
				// three times in NormalPlan, with no VIP plans.
				string plan = Shipped("getspecialplanlist.json").Split('\n')[2].Trim();
				t.Server(("getspecialplanlist.json", "{ \"NormalPlan\": [ " + plan + ", " + plan + ", " + plan + " ], \"VipPlan\": [] }"));
				LobbyTests.EnterLobby(t);
				t.Run("press ChooseGameSceneScript.SpecialOffer");
				t.Wait(0.5f);
				Assert.Equal(3, Prices<SpecialOfferScript>().Length);
				// Three plans fill two rows, so the list's content height is asserted as 550 × 2 +
				// 50 = 1150.
				Assert.Equal(550 * 2 + 50, ((SpecialOfferScript)Game.Find("SpecialOfferScript")).Content.GetComponent<RectTransform>().sizeDelta.y);
			}
		}

		[Fact]
		public void PaidPurchaseSendsItsReceiptAndTheRepliesChipsReachTheLobby()
		{
			using (var t = new TestGame())
			{
				// The reply's braced placeholders are filled from the request's fields, and its
				// Points and Hammer become the player's chips and hammers.
				t.Server(("planpurchase.json", "{ \"UserId\": \"{UserId}\", \"Receipt\": \"{Receipt}\", \"Points\": \"150000\", \"Hammer\": \"25\" }"));
				LobbyTests.EnterLobby(t);
				// Paid is static, so the finally resets it even when a step throws; otherwise
				// later tests would buy with it still set.
				UnityPurchasing.Paid = true;
				try
				{
					t.Run("press ChooseGameSceneScript.BuyCoin");
					t.Wait(0.5f);
					t.Run("press BuySpecialOffer[0].Button");
					t.Wait(0.5f);
				}
				finally { UnityPurchasing.Paid = false; }
				// The receipt billing issued goes out as an escaped JSON string where an unpaid
				// purchase sends an empty one.
				Assert.Contains(ServerStandIn.GameServer.Received, r => r.StartsWith("WebRpc planpurchase {\"UserId\":\"7\",\"PlanId\":\"1\",\"Receipt\":\"{\\\"Store\\\":\\\"stand-in\\\""));
				// The reply's 150000 shows with a thousands separator, the saved IAP record keeps
				// plan id 1, and the store list has closed.
				Assert.Equal(new[] { "150,000", "25" }, new[] { Text("ChooseGameSceneScript.UserCoin"), Text("ChooseGameSceneScript.UserHamer") });
				Assert.Equal("1", PlayerConfig.GetIAPData().PlanId);
				Assert.Empty(Prices<BuyListScript>());
			}
		}

		/// <summary>Issue #21: the server credits only a receipt that billing issued for a paid purchase.</summary>
		[Fact]
		public void AHandWrittenSavedPurchaseIsReSentAndRefused()
		{
			using (var t = new TestGame())
			{
				// An IAP record written straight into PlayerPrefs under Iap_Data, with a receipt
				// billing never issued.
				PlayerPrefs.SetString("Iap_Data", "{\"PlanId\":\"7\",\"ReceptDetail\":\"forged-by-hand\"}");
				LobbyTests.EnterLobby(t);
				// Entering the lobby sends the saved record again as a planpurchase; the server
				// refuses it, so the lobby still shows the starting 50,000.
				t.Wait(1f);
				Assert.Contains("WebRpc planpurchase {\"UserId\":\"7\",\"PlanId\":\"7\",\"Receipt\":\"forged-by-hand\"}", ServerStandIn.GameServer.Received);
				Assert.Contains("refused: no paid receipt for planpurchase", t.Log);
				Assert.Equal("50,000", Text("ChooseGameSceneScript.UserCoin"));
			}
		}

		[Fact]
		public void VipBankButtonAndAShortPlayersTableOpenTheirPopupsWithThePlans()
		{
			using (var t = new TestGame())
			{
				// TableCoin in the user data drops from 12 to 4 for this test.
				t.Server(("getuserdatanew.json", Stub("getuserdatanew.json", "\"TableCoin\": \"12\"", "\"TableCoin\": \"4\"")));
				LobbyTests.EnterLobby(t);
				t.Run("press ChooseGameSceneScript.VipBankButton");
				t.Wait(0.5f);
				Assert.Equal(new[] { "Rs. 999" }, Prices<VipBuyScript>());
				// With TableCoin at 4, the two presses that reach a table in other tests leave the
				// player in the lobby and open the bank popup with the normal plans.
				t.Run("press ChooseGameSceneScript.QuickPlay", "press ChooseGameSceneScript.QuickPlay");
				t.Wait(0.5f);
				Assert.Equal("choose_scene", Game.Scene);
				Assert.Equal(new[] { "Rs. 99", "Rs. 399" }, Prices<BankPopupScript>());
			}
		}
	}
}
