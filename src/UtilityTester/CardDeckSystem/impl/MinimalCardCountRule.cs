using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.impl
{
	/// <summary>
	/// Checks the count of cards within a given deck.
	/// </summary>
	/// <typeparam name="TCard">The type of cards in the deck.</typeparam>
	public class MinimalCardCountRule<TCard> : IDeckRule<TCard>
	{
		/// <summary>
		/// Zero or a negative minimum makes IsFullfilled true for every deck.
		/// </summary>
		public MinimalCardCountRule(int minimalCardCount)
		{
			MinimalCardCount = minimalCardCount;
		}



		public int MinimalCardCount { get; private set; }



		/// <summary>
		/// Does never care about cards.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		public bool AllowsCard(ICardDeck<TCard> deck, TCard card)
		{
			// Cards are always allowed here, so a deck under the minimum can still grow toward it.
			return true;
		}

		/// <summary>
		/// Returns <c>true</c> if deck has a minimum card count of <see cref="MinimalCardCount"/> Cards.
		/// </summary>
		/// <returns><c>true</c>, if deck has min. Cards <see cref="MinimalCardCount"/>, <c>false</c> otherwise.</returns>
		public bool IsFullfilled(ICardDeck<TCard> deck)
		{
			// With a minimum of 40, a deck of 39 cards fails and a deck of 40 passes.
			return deck.Count >= MinimalCardCount;
		}
	}
}
