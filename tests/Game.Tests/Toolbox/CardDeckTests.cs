/*
 * Checks that a card deck builder enforces its rule set: at most three cards, at most two of one
 * type and at least two cards in all. Additions are accepted or refused by these rules, and a
 * forced addition bypasses them but leaves the deck invalid.
 */
using UtilityTester.CardDeckSystem.Cards;
using UtilityTester.CardDeckSystem.DeckRules;
using UtilityTester.CardDeckSystem.impl;
using Xunit;

namespace Game.Tests.Toolbox
{
    public class CardDeckTests
    {
        [Fact]
        public void DeckBuilderAcceptsAndRefusesCardsByItsRules()
        {
            var builder = new GCardDeckBuilder<ExampleCard>(new GCardDeck<ExampleCard>());
            builder.RuleSet.Rules.Add(new GMaximalCardCountRule<ExampleCard>(3));
            builder.RuleSet.Rules.Add(new GMaximalCardTypeCountRule<ExampleCard>(2));
            builder.RuleSet.Rules.Add(new GMinimalCardCountRule<ExampleCard>(2));

            // One card is below the minimum of two, so the deck is not yet valid.
            Assert.True(builder.AddCard(new ExampleCard(1), false));
            Assert.False(builder.IsDeckValid);
            Assert.True(builder.AddCard(new ExampleCard(1), false));
            Assert.True(builder.IsDeckValid);
            // A third card of type 1 would break the limit of two per type, so it is refused.
            Assert.False(builder.AddCard(new ExampleCard(1), false));
            Assert.True(builder.AddCard(new ExampleCard(2), false));
            // The deck already holds 1, 1 and 2, so a fourth card would exceed the maximum of
            // three.
            Assert.False(builder.AddCard(new ExampleCard(3), false));

            // Passing true adds the card despite the rules, so the deck holds four cards and is
            // invalid, yet BuildDeck still returns all four.
            Assert.True(builder.AddCard(new ExampleCard(3), true));
            Assert.False(builder.IsDeckValid);
            Assert.Equal(4, builder.BuildDeck().CardCount);
        }
    }
}
