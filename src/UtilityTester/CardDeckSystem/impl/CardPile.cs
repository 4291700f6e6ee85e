using System.Collections.Generic;
using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.impl {

    /// <summary>
    /// This class provides the ability to use a card deck
    /// in a battle. Cards may be drawn and used a part of the
    /// puzzle battle. (Idea taken from several games).
    /// </summary>
    /// <typeparam name="TCard">The type used for the cards</typeparam>
    public class CardPile<TCard> where TCard : class {

        private readonly ICardDeck<TCard> deck;
        private readonly Stack<TCard> cardsOnPile;
        private readonly System.Random randomizer;

        public CardPile(ICardDeck<TCard> deck, int? seed = null) {
            this.randomizer = seed.HasValue ? new System.Random(seed.Value) : new System.Random();
            this.deck = deck;
            this.cardsOnPile = new Stack<TCard>(deck.Count);
            // Shuffles right away, so a new pile can be drawn from immediately.
            this.Reset();
        }

        public bool HasRemainingCards {
            get { return this.RemainingCards > 0; }
        }

        public int RemainingCards {
            get { return this.cardsOnPile.Count; }
        }

        public void Reset() {
            // Cleared first so undrawn cards from an earlier round never mix with the new shuffle.
            this.cardsOnPile.Clear();

            var tempList = new List<TCard>();
            this.deck.GetCards(tempList);
            var totalCards = tempList.Count;

            for (int i = 0; i < totalCards; ++i) {
                // Picking a random index from the shrinking list gives every order the same
                // chance; with 3 cards the picks come from 3, then 2, then 1 candidates. A fixed
                // seed repeats the same sequence of orders.
                int cardIndex = this.randomizer.Next(0, tempList.Count);
                this.cardsOnPile.Push(tempList[cardIndex]);
                tempList.RemoveAt(cardIndex);
            }
        }

        public TCard DrawCard() {
            // Returns null on an empty pile, which is why TCard must be a class.
            return this.HasRemainingCards ? this.cardsOnPile.Pop() : null;
        }
        
        public TCard PeekCard(int offsetFromTop) {
            // Offset 0 is the top card, the one DrawCard returns next; an offset at or past the
            // remaining count returns null, and a negative offset acts as 0.
            if (offsetFromTop < this.RemainingCards) {
                using (var iter = this.cardsOnPile.GetEnumerator()) {
                    // Stack enumeration starts at the top, so offsetFromTop further steps reach
                    // the requested card.
                    iter.MoveNext(); //move onto the first item

                    for (int i = 0; i < offsetFromTop; ++i) {
                        iter.MoveNext();
                    }

                    return iter.Current;
                }   // Dispose the iterator to free the stack again
            }

            return null;
        }

        public void PutCardInPile(int offsetFromTop) {

        }
    }
}
