namespace AssemblyCSharp
{
	/// <summary>
	/// One playing card: cardType is the suit (0 to 3), cardNumber the rank (2 to 14, ace 14). The
	/// sprite is "cards/{cardType}_{cardNumber}".
	/// </summary>
	public class Card
	{
		public int cardType;
		public int cardNumber;

		public Card()
		{
		}

		public Card(int cardType, int cardNumber)
		{
			this.cardType = cardType;
			this.cardNumber = cardNumber;
		}
	}

	/// <summary>
	/// A seat's global position and its three cards.
	/// </summary>
	public class CardContainer
	{
		public int Position;
		public Card[] Cards;
	}
}
