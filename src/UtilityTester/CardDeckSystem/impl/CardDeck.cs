/*
 * A card deck backed by a list that keeps insertion order and duplicates. Its collection members
 * and card counting forward to that list, while GetCards copies cards out into a container the
 * caller supplies, optionally only those of a subtype.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityUtilities.Extensions;
using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.impl {

    /// <summary>
    /// The main implementation of the ICardDeck interface 
    /// and the first concrete implementation within this
    /// system.
    /// </summary>
    /// <typeparam name="TCard">The type of the cards used in the deck</typeparam>
    public class CardDeck<TCard> : ICardDeck<TCard> where TCard : IEquatable<TCard> {
        
        private List<TCard> cards;

        public CardDeck() {
            this.cards = new List<TCard>();
        }

        public CardDeck(ICardDeck<TCard> otherDeck) {
            this.cards = new List<TCard>();
            // The other deck's cards are copied into a new list, so the two decks never share one
            // list.
            otherDeck.GetCards(this.cards);
        }

        public ICollection<TCard> Cards {
            get {
                // Returns the live backing list rather than a copy, so any change made through it
                // changes the deck.
                return this.cards;
            }
        }

        public int GetCardCount(TCard card) {
            return this.cards.GetCountOf(card);
        }

        public IRuleSet<IDeckRule<TCard>> RuleSet {
            get { return null; }
        }

        public bool IsDeckValid {
            get { return false; }
        }

        public void GetCards(ICollection<TCard> container) {
            this.GetCards<TCard>(container);
        }

        public void GetCards<T>(ICollection<T> container) where T : TCard {
            // The container is cleared first, so afterwards it holds only this deck's cards of
            // type T, in deck order.
            container.Clear();

            foreach (var card in this.cards) {
                // The type test skips cards that are not of type T, and it is also false for null
                // entries.
                if (card is T) {
                    container.Add((T)card);
                }
            }
        }

        public IEnumerator<TCard> GetEnumerator() {
            return this.cards.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        public int Count { get { return this.cards.Count; } }

        public void Add(TCard item) {
            this.cards.Add(item);
        }

        public void Clear() {
            this.cards.Clear();
        }

        public bool Contains(TCard item) {
            return this.cards.Contains(item);
        }

        public void CopyTo(TCard[] array, int arrayIndex) {
            this.cards.CopyTo(array, arrayIndex);
        }

        public bool Remove(TCard item) {
            // Removes only the first card that compares equal, leaving any further copies in the
            // deck.
            return this.cards.Remove(item);
        }

        public bool IsReadOnly { get { return false; } }

    }
}
