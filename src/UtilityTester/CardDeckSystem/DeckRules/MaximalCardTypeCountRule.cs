using Collections.Filtering.impl;
using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.DeckRules {
    /// <summary>
    /// Instances of this class represent a deck rule which allows a certain card
    /// to appear across the deck at most a maximal number of times.
    /// </summary>
    public class MaximalCardTypeCountRule<TCard> : IDeckRule<TCard> {
        
        public MaximalCardTypeCountRule(int maximalCardCount) {
            this.MaximalCardCount = maximalCardCount;
        }

        public int MaximalCardCount { get; private set; }
        
        public bool AllowsCard(ICardDeck<TCard> deck, TCard card) {
            // Strict less-than because the new copy adds one; with a maximum of 3, a deck holding
            // 2 copies allows a third.
            return deck.GetCardCount(card) < this.MaximalCardCount;
        }

        public bool IsFullfilled(ICardDeck<TCard> deck) {
            // Every card is checked, so repeated cards are counted again each time; an empty deck
            // is fulfilled.
            foreach (var card in deck) {
                if (deck.GetCardCount(card) > this.MaximalCardCount) {
                    return false;
                }
            }

            return true;
        }
    }
}
