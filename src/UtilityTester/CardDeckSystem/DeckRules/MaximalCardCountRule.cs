/*
 * Deck rule that limits the total number of cards in a deck.
 */
using Collections.Filtering.impl;
using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.DeckRules {
    public class MaximalCardCountRule<TCard> : IDeckRule<TCard> {
        
        public MaximalCardCountRule(int maximalCardCount) {
            this.MaximalCardCount = maximalCardCount;
        }

        public int MaximalCardCount { get; private set; }

        public bool AllowsCard(ICardDeck<TCard> deck, TCard card) {
            // Strict comparison: with a maximum of 40, a 39-card deck allows one more card and a
            // 40-card deck allows none.
            return deck.Count < this.MaximalCardCount;
        }

        public bool IsFullfilled(ICardDeck<TCard> deck) {
            // Inclusive, so a deck holding exactly the maximum still counts as fulfilled.
            return deck.Count <= this.MaximalCardCount;
        }

    }
}
