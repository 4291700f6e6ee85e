using System.Collections.Generic;
using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.impl
{
	/// <summary>
	/// Card Deck implementation using a list as collection system.
	/// </summary>
	/// <typeparam name="T">The type of cards the deck contains.</typeparam>
	public class GCardDeck<T> : IGCardDeck<T> where T : ICard
	{
		private readonly List<T> cards;



		/// <summary>
		/// Creates a new card deck based on an existing deck.
		/// </summary>
		/// <param name="source">The deck from with to copy all cards.</param>
		public GCardDeck(IGCardDeck<T> source)
		{
			// Cards are copied into a fresh list, so later adds or removes on either deck leave
			// the other unchanged.
			cards = new List<T>();
			source.GetCards(cards);
		}

		/// <summary>
		/// Creates a new card deck.
		/// </summary>
		public GCardDeck()
		{
			cards = new List<T>();
		}



		/// <summary>
		/// The amount of cards within the deck.
		/// </summary>
		public int CardCount { get { return cards.Count; } }



		/// <summary>
		/// Adds a new card to the deck.
		/// </summary>
		/// <param name="card">The <see cref="ICard"/> that shall be added to the deck.</param>
		public void AddCard(T card)
		{
			cards.Add(card);
		}

		/// <summary>
		/// Removes a card from the deck.
		/// </summary>
		/// <param name="card">The <see cref="ICard"/> that shall be removed from the deck.</param>
		/// <returns><c>true</c> if card got removed, <c>false</c> otherwise</returns>
		public bool RemoveCard(T card)
		{
			// Only the first equal occurrence is removed; other copies of the card stay.
			return cards.Remove(card);
		}

		/// <summary>
		/// Clears the deck from all cards.
		/// </summary>
		public void Clear()
		{
			cards.Clear();
		}

		/// <summary>
		/// Returns the amount of times a specific card occurs within the deck.
		/// </summary>
		/// <param name="card">The card to look for.</param>
		/// <returns>The amount of times the card has been found within the deck.</returns>
		public int GetCardCount(T card)
		{
			int cardCount = 0;
			foreach (var deckCard in cards)
			{
				// Copies count together only if their Equals treats them as equal. A null entry in
				// the deck throws here.
				if (deckCard.Equals(card))
				{
					++cardCount;
				}
			}
			return cardCount;
		}

		/// <summary>
		/// Puts all cards from the deck into the container.
		/// </summary>
		/// <param name="container">The container to put all cards in. This automatically removes all existing cards from the container.</param>
		public void GetCards(ICollection<T> container)
		{
			// The container is emptied first, so it ends up holding exactly this deck's cards in
			// deck order.
			container.Clear();
			foreach (var card in cards)
			{
				container.Add(card);
			}
		}



		/// <summary>
		/// Returns an enumerator for the deck.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			return cards.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
