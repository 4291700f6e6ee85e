using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.DeckRules
{
	/// <summary>
	/// Checks whether a deck will not exceed a maximal card count.
	/// </summary>
	public class GMaximalCardCountRule<T> : IGDeckRule<T> where T : ICard
	{
		public GMaximalCardCountRule(int maximalCardCount)
		{
			MaximalCardCount = maximalCardCount;
		}



		public int MaximalCardCount { get; private set; }



		/// <summary>
		/// Returns <c>true</c> if and only if the deck has not yet
		/// exceeded its maximal card count.
		/// </summary>
		/// <returns><c>true</c> if deck has not exceeded maximal card count.</returns>
		public bool AllowsCard(IGCardDeck<T> deck, T card)
		{
			// This is asked before adding, hence the strict test. With a maximum of 60, a deck of
			// 59 cards allows one more and a deck of 60 refuses.
			return deck.CardCount < MaximalCardCount;
		}

		/// <summary>
		/// Returns <c>true</c> if and only if the deck has no more
		/// cards than maximal allowed by <see cref="MaximalCardCount"/>.
		/// </summary>
		/// <returns><c>true</c> if deck does not exceed max card count</returns>
		public bool IsFullfilled(IGCardDeck<T> deck)
		{
			// This is checked after changes, hence the inclusive test. Exactly 60 cards pass and
			// 61 fail.
			return deck.CardCount <= MaximalCardCount;
		}
	}
}
