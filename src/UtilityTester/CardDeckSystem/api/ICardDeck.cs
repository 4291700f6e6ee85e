using System.Collections.Generic;

namespace UtilityTester.CardDeckSystem.api
{
	/// <summary>
	/// A deck of cards.
	/// </summary>
	/// <typeparam name="TCard">The type of the cards.</typeparam>
	public interface ICardDeck<TCard> : ICollection<TCard>
	{
		/// <summary>
		/// The cards of the deck.
		/// </summary>
		ICollection<TCard> Cards { get; }

		/// <summary>
		/// The rules the deck is checked by.
		/// </summary>
		IRuleSet<IDeckRule<TCard>> RuleSet { get; }

		bool IsDeckValid { get; }

		/// <summary>
		/// Returns how often <paramref name="card"/> is in the deck.
		/// </summary>
		int GetCardCount(TCard card);

		/// <summary>
		/// Clears <paramref name="container"/> and puts the cards of the deck into it.
		/// </summary>
		void GetCards(ICollection<TCard> container);
	}
}
