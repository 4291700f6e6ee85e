using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.DeckRules
{
	/// <summary>
	/// Checks whether a deck has a minimal amount of cards.
	/// </summary>
	/// <typeparam name="T">Type of cards in the deck.</typeparam>
	public class GMinimalCardCountRule<T> : IGDeckRule<T> where T : ICard
	{
		/// <summary>
		/// Creates a new rule instances.
		/// </summary>
		/// <param name="minimalCardCount">Min. amount of cards a deck shall have.</param>
		public GMinimalCardCountRule(int minimalCardCount)
		{
			MinimalCardCount = minimalCardCount;
		}



		/// <summary>
		/// Min. amount of cards a deck shall have.
		/// </summary>
		public int MinimalCardCount { get; private set; }



		/// <summary>
		/// Does never care about cards.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		public bool AllowsCard(IGCardDeck<T> deck, T card)
		{
			// Cards are always allowed here, so a deck below the minimum can keep growing toward
			// it.
			return true;
		}

		/// <summary>
		/// Returns <c>true</c> if deck has a minimum card count of <see cref="MinimalCardCount"/> Cards.
		/// </summary>
		/// <returns><c>true</c>, if deck has min. Cards <see cref="MinimalCardCount"/>, <c>false</c> otherwise.</returns>
		public bool IsFullfilled(IGCardDeck<T> deck)
		{
			// With a minimum of 40, 39 cards fail and 40 pass. A minimum of zero or less accepts
			// an empty deck.
			return deck.CardCount >= MinimalCardCount;
		}
	}
}
