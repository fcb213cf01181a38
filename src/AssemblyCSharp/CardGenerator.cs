using System;
using System.Linq;

namespace AssemblyCSharp
{
	/// <summary>
	/// Deals Teen Patti hands and ranks them: trail, pure sequence, sequence, colour, pair, high card.
	/// </summary>
	public static class CardGenerator
	{
		private const int HIGH_CARD = 1;
		private const int PAIR = 2;
		private const int COLOR = 3;
		private const int SEQUENCE = 4;
		private const int PURE_SEQUENCE = 5;
		private const int TRAIL = 6;

		private static readonly string[] WinNames = { "", "High Card", "Pair", "Color", "Sequence", "Pure Sequence", "Trail" };
		private static Random random = new Random();

		/// <summary>
		/// Three distinct cards for each of playerCount seats, from one shuffled 52-card deck.
		/// </summary>
		public static Card[][] Shuffle(int playerCount)
		{
			Card[] deck = new Card[52];
			for (int i = 0; i < 52; i++)
			{
				deck[i] = new Card(i / 13, i % 13 + 2);
			}
			for (int i = deck.Length - 1; i > 0; i--)
			{
				int j = random.Next(i + 1);
				Card c = deck[i];
				deck[i] = deck[j];
				deck[j] = c;
			}
			Card[][] hands = new Card[playerCount][];
			for (int i = 0; i < playerCount; i++)
			{
				hands[i] = new Card[] { deck[i * 3], deck[i * 3 + 1], deck[i * 3 + 2] };
			}
			return hands;
		}

		/// <summary>
		/// The best hand wins; on a full tie the first container does. TotalIndex orders all hands.
		/// </summary>
		public static CardWinner GetWinnerFinal(CardContainer[] Containers)
		{
			CardWinner Winner = null;
			foreach (CardContainer container in Containers)
			{
				CardWinner hand = Rank(container.Cards);
				hand.Position = container.Position;
				if (Winner == null || hand.TotalIndex > Winner.TotalIndex)
				{
					Winner = hand;
				}
			}
			return Winner;
		}

		/// <summary>
		/// The hand's type and its ranks ordered for comparison: high to low, a pair's rank first,
		/// A-2-3 as 14,3,2 so it sits between A-K-Q and K-Q-J.
		/// </summary>
		private static CardWinner Rank(Card[] Cards)
		{
			int[] n = Cards.Select(c => c.cardNumber).OrderByDescending(x => x).ToArray();
			bool colour = Cards[0].cardType == Cards[1].cardType && Cards[1].cardType == Cards[2].cardType;
			bool sequence = (n[0] == n[1] + 1 && n[1] == n[2] + 1) || (n[0] == 14 && n[1] == 3 && n[2] == 2);
			int type;
			if (n[0] == n[2])
			{
				type = TRAIL;
			}
			else if (sequence)
			{
				type = colour ? PURE_SEQUENCE : SEQUENCE;
			}
			else if (colour)
			{
				type = COLOR;
			}
			else if (n[0] == n[1] || n[1] == n[2])
			{
				type = PAIR;
				if (n[1] == n[2])
				{
					n = new int[] { n[1], n[2], n[0] };
				}
			}
			else
			{
				type = HIGH_CARD;
			}
			CardWinner hand = new CardWinner(type, ((type * 15 + n[0]) * 15 + n[1]) * 15 + n[2]);
			hand.HighCardNumber = n[0];
			hand.MidCardNumber = n[1];
			hand.WinResion = WinNames[type];
			return hand;
		}
	}
}
