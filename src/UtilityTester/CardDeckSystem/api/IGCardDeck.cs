using System.Collections.Generic;

namespace UtilityTester.CardDeckSystem.api
{
	/// <summary>
	/// A deck of cards of the type <typeparamref name="T"/>.
	/// </summary>
	public interface IGCardDeck<T> : IEnumerable<T> where T : ICard
	{
		/// <summary>
		/// The amount of cards within the deck.
		/// </summary>
		int CardCount { get; }

		void AddCard(T card);

		bool RemoveCard(T card);

		void Clear();

		/// <summary>
		/// Returns how often <paramref name="card"/> is in the deck.
		/// </summary>
		int GetCardCount(T card);

		/// <summary>
		/// Clears <paramref name="container"/> and puts the cards of the deck into it.
		/// </summary>
		void GetCards(ICollection<T> container);
	}
}
