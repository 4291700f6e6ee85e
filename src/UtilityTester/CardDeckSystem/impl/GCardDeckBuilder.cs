using System;
using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.impl
{
	/// <summary>
	/// Simple deck builder implementation allowing to change the deck rule set directly.
	/// </summary>
	/// <typeparam name="T">Type of cards, the deck contains.</typeparam>
	public class GCardDeckBuilder<T> : IGCardDeckBuilder<T> where T : ICard
	{
		private GCardDeck<T> cardDeck;
		/// <summary>
		/// Rules may be added at any time, but IsDeckValid is only recomputed on the next SetDeck,
		/// add, remove or clear.
		/// </summary>
		public readonly GRuleSet<T> RuleSet;



		/// <summary>
		/// Creates a new deck builder.
		/// </summary>
		/// <param name="cardDeck">The initial deck to work with.</param>
		public GCardDeckBuilder(GCardDeck<T> cardDeck)
		{
			RuleSet = new GRuleSet<T>();
			// This goes through SetDeck, so a null deck is rejected. With no rules yet, the deck
			// starts out valid.
			SetDeck(cardDeck);
		}



		/// <summary>
		/// Returns the card deck builder work with.
		/// </summary>
		public IGCardDeck<T> CardDeck { get { return cardDeck; } }
		IGRuleSet<T> IGCardDeckBuilder<T>.RuleSet { get { return RuleSet; } }

		/// <summary>
		/// Returns <c>true</c> if and only if <see cref="CardDeck"/> contains only allowed
		/// cards regarding <see cref="IGDeckRule{T}.IsFullfilled(IGCardDeck{T})"/>
		/// of all defined rules in <see cref="RuleSet"/>.
		/// </summary>
		public bool IsDeckValid { get; private set; }



		/// <summary>
		/// Changes the deck to build.
		/// </summary>
		/// <param name="deck">The deck to work with.</param>
		public void SetDeck(GCardDeck<T> deck)
		{
			if (deck == null) { throw new ArgumentNullException("deck"); }
			cardDeck = deck;
			ValidateDeck();
		}

		/// <summary>
		/// Tries to add a card to the deck.
		/// </summary>
		/// <param name="card">The card to add.</param>
		/// <param name="forceAdd">Forces the card to be added, even when it is currently not allowed.</param>
		/// <returns>
		/// <c>true</c> when card has been allowed and thus has been added to <see cref="CardDeck"/>,
		/// <c>false</c> otherwise.
		/// </returns>
		public bool AddCard(T card, bool forceAdd)
		{
			// forceAdd skips only AllowsCard. The deck is still revalidated, so a forced card can
			// leave IsDeckValid false.
			if (forceAdd || RuleSet.AllowsCard(CardDeck, card))
			{
				cardDeck.AddCard(card);
				ValidateDeck();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tries to remove a card from the deck.
		/// </summary>
		/// <param name="card">The card to remove.</param>
		/// <returns>
		/// <c>true</c> if card has been removed from the deck,
		/// <c>false</c> otherwise.
		/// </returns>
		public bool RemoveCard(T card)
		{
			// Validity is recomputed only when a card was actually removed.
			if (cardDeck.RemoveCard(card))
			{
				ValidateDeck();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clears the deck from all cards.
		/// </summary>
		public void ClearDeck()
		{
			cardDeck.Clear();
			ValidateDeck();
		}

		/// <summary>
		/// Validates <see cref="CardDeck"/> and returns the resulting deck.
		/// </summary>
		/// <returns>An new instance of <see cref="CardDeck"/> based on the valid deck.</returns>
		public IGCardDeck<T> BuildDeck()
		{
			// Returns a separate copy, so later edits through this builder do not change a deck
			// already built.
			return new GCardDeck<T>(cardDeck);
		}



		private void ValidateDeck()
		{
			IsDeckValid = RuleSet.IsFullfilled(cardDeck);
		}
	}
}
