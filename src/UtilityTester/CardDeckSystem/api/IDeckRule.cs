namespace UtilityTester.CardDeckSystem.api
{
	/// <summary>
	/// A rule that a deck must follow.
	/// </summary>
	/// <typeparam name="TCard">The type of the cards.</typeparam>
	public interface IDeckRule<TCard>
	{
		/// <summary>
		/// Tells whether <paramref name="card"/> may be added to <paramref name="deck"/>.
		/// </summary>
		bool AllowsCard(ICardDeck<TCard> deck, TCard card);

		/// <summary>
		/// Tells whether <paramref name="deck"/> follows the rule.
		/// </summary>
		bool IsFullfilled(ICardDeck<TCard> deck);
	}
}
