using UtilityTester.CardDeckSystem.api;

namespace UtilityTester.CardDeckSystem.impl {

    /// <summary>
    /// Provides a generic base class for all deckrules.
    /// The generic type 'T' may be any type derived from the type
    /// specified by the class interface itself.
    /// This version of the interface is used in conjunction with
    /// deck ranges, specifying a certain criterion for a card and
    /// a numeric value.
    /// </summary>
    /// <typeparam name="T">A subtype of 'TCard'</typeparam>
    /// <typeparam name="TCard">The general card type</typeparam>
    public abstract class AGenericDeckRule<T, TCard> : IDeckRule<TCard> where T : TCard {

        /// <summary>
        /// The fixed answer for cards that are not a T, including null cards.
        /// </summary>
        private readonly bool allowsCardIfOtherType;

        /// <summary>
        /// Class constructor including the decision for cards that are not of type 'T'.
        /// </summary>
        protected AGenericDeckRule(bool allowsCardIfOtherType) {
            this.allowsCardIfOtherType = allowsCardIfOtherType;
        }

        public bool AllowsCard(ICardDeck<TCard> deck, TCard card) {
            // A null card fails this type test and falls through to allowsCardIfOtherType.
            if (card is T) {
                // The cast selects the protected overload taking T; without it this call would
                // resolve to this same method and recurse.
                return this.AllowsCard(deck, (T)card);
            }

            return this.allowsCardIfOtherType;
        }

        public abstract bool IsFullfilled(ICardDeck<TCard> deck);

        /// <summary>
        /// This method decides whether a card should be allowed to be added to
        /// a ICardDeck
        /// </summary>
        /// <param name="deck">The deck where one card shall possibly be added</param>
        /// <param name="card">The card that shall possibly be added to the deck</param>
        /// <returns>True if the card is contained inside the specified card range; false otherwise.</returns>
        protected abstract bool AllowsCard(ICardDeck<TCard> deck, T card);
    }
}
