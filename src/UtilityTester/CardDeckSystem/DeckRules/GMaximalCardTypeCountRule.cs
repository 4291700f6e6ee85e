using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.DeckRules
{
	/// <summary>
	/// Checks whether a deck holds no more than a given amount of copies per card.
	/// </summary>
	/// <typeparam name="T">Type of cards the checked deck uses.</typeparam>
	public class GMaximalCardTypeCountRule<T> : IGDeckRule<T> where T : ICard
	{
		/// <summary>
		/// Creates a new rule.
		/// </summary>
		/// <param name="maximalCardCount">Max. amount of copies per card allowed in a deck.</param>
		public GMaximalCardTypeCountRule(int maximalCardCount)
		{
			MaximalCardCount = maximalCardCount;
		}



		/// <summary>
		/// Max. amount of copies per card allowed in a deck.
		/// </summary>
		public int MaximalCardCount { get; private set; }



		/// <summary>
		/// Returns <c>true</c> if the deck holds fewer copies of the card than <see cref="MaximalCardCount"/>.
		/// </summary>
		/// <returns><c>true</c> if another copy of the card may be added, <c>false</c> otherwise.</returns>
		public bool AllowsCard(IGCardDeck<T> deck, T card)
		{
			// This is asked before adding. With a limit of 3, a card held twice may be added
			// again, but a card held three times may not.
			return deck.GetCardCount(card) < MaximalCardCount;
		}

		/// <summary>
		/// Returns <c>true</c> if and only if the deck has no card whose count exceeds
		/// the maximal amount allowed by <see cref="MaximalCardCount"/>.
		/// </summary>
		/// <returns><c>true</c> if deck does not exceed max card type count.</returns>
		public bool IsFullfilled(IGCardDeck<T> deck)
		{
			foreach (var card in deck)
			{
				// The whole deck is counted once per card, so the cost grows with the square of
				// the deck size. Holding exactly the limit still passes.
				if (deck.GetCardCount(card) > MaximalCardCount)
				{
					return false;
				}
			}

			return true;
		}
	}
}
