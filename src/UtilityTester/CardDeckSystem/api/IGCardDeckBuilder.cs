namespace UtilityTester.CardDeckSystem.api
{
	/// <summary>
	/// Builds a deck that follows a set of rules.
	/// </summary>
	public interface IGCardDeckBuilder<T> where T : ICard
	{
		/// <summary>
		/// The deck being built.
		/// </summary>
		IGCardDeck<T> CardDeck { get; }

		/// <summary>
		/// The rules the deck is checked by.
		/// </summary>
		IGRuleSet<T> RuleSet { get; }

		bool IsDeckValid { get; }

		/// <summary>
		/// Adds <paramref name="card"/> if the rules allow it or <paramref name="forceAdd"/> is set.
		/// </summary>
		bool AddCard(T card, bool forceAdd);

		bool RemoveCard(T card);

		void ClearDeck();

		/// <summary>
		/// Returns a copy of the deck being built.
		/// </summary>
		IGCardDeck<T> BuildDeck();
	}
}
