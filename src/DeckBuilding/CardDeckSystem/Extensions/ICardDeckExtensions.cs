/*
 * Computes the fraction of a deck's cards that equal a given card; for example, 3 copies in a
 * 12-card deck give 0.25.
 */
using UtilityTester.CardDeckSystem.api;

namespace DeckBuilding.CardDeckSystem.Extensions
{
    public static class ICardDeckExtensions
    {
        public static float GetCardRatio<TCard>(this ICardDeck<TCard> deck, TCard card)
        {
            // An empty deck returns 0 instead of dividing 0 by 0, which would give NaN.
            if (deck.Count > 0)
            {
                return (float)deck.GetCardCount(card) / (float)deck.Count;
            }
            else
            {
                return 0.0f;
            }
        }
    }

}
