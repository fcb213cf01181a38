using System.Linq;
using AssemblyCSharp;
using Xunit;

namespace Tests
{
	/// <summary>The hand ranking and the deal that CardGenerator gives the table.</summary>
	public class CardRulesTests
	{
		// "13s 12h 11d": rank then suit letter (c, d, h, s = card types 0 to 3)
		static Card[] Hand(string cards) => cards.Split(' ').Select(c => new Card("cdhs".IndexOf(c[c.Length - 1]), int.Parse(c.Substring(0, c.Length - 1)))).ToArray();

		static int Winner(string a, string b) =>
			CardGenerator.GetWinnerFinal(new[] { new CardContainer { Position = 1, Cards = Hand(a) }, new CardContainer { Position = 2, Cards = Hand(b) } }).Position;

		[Fact]
		public void HandsRankTrailPureSequenceSequenceColourPairHighCard()
		{
			string[] ascending = { "14s 12h 9d", "5c 5d 2h", "2h 7h 11h", "4c 5d 6h", "4s 5s 6s", "3c 3d 3h" };
			for (int i = 1; i < ascending.Length; i++)
			{
				Assert.Equal(2, Winner(ascending[i - 1], ascending[i]));
				Assert.Equal(1, Winner(ascending[i], ascending[i - 1]));
			}
			Assert.Equal(2, Winner("2c 3d 14h", "14c 13d 12h"));   // A-K-Q over A-2-3
			Assert.Equal(1, Winner("2c 3d 14h", "13c 12d 11h"));   // A-2-3 over K-Q-J
			Assert.Equal(2, Winner("5c 5d 13h", "6c 6d 2h"));      // a pair by its rank before its kicker
			var won = CardGenerator.GetWinnerFinal(new[] { new CardContainer { Position = 4, Cards = Hand("9c 9d 14h") } });
			Assert.Equal(new object[] { 4, "Pair", 9, 9 }, new object[] { won.Position, won.WinResion, won.HighCardNumber, won.MidCardNumber });
		}

		[Fact]
		public void ShuffleDealsEachSeatThreeCardsFromOneDeck()
		{
			var hands = CardGenerator.Shuffle(6);
			Assert.Equal(6, hands.Length);
			Assert.All(hands, h => Assert.Equal(3, h.Length));
			Assert.Equal(18, hands.SelectMany(h => h).Select(c => c.cardType * 100 + c.cardNumber).Distinct().Count());
		}
	}
}
