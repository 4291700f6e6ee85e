namespace UtilityTester.CardDeckSystem.api
{
	/// <summary>
	/// A rule that a deck of cards of the type <typeparamref name="T"/> must follow.
	/// </summary>
	public interface IGDeckRule<T> where T : ICard
	{
		/// <summary>
		/// Tells whether <paramref name="card"/> may be added to <paramref name="deck"/>.
		/// </summary>
		bool AllowsCard(IGCardDeck<T> deck, T card);

		/// <summary>
		/// Tells whether <paramref name="deck"/> follows the rule.
		/// </summary>
		bool IsFullfilled(IGCardDeck<T> deck);
	}
}
