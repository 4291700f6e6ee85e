/*
 * Checks that modifiers on a value apply in the order given and can be removed or reset again.
 */
using GameUtilities.ModifierAPI;
using GameUtilities.ModifierAPI.impl;
using Xunit;

namespace Game.Tests.Toolbox
{
    public class ModifierTests
    {
        [Fact]
        public void ModifiersChangeTheValueInOrderAndAreRemovedAgain()
        {
            var add = NumberModifiers.Add(5);
            var value = 10.Modify(add, NumberModifiers.Multiply(2));

            // The add comes first: (10 + 5) × 2 = 30.
            Assert.Equal(30, value.Value);

            value.Modifier.Remove(add);
            // Only the doubling remains: 10 × 2 = 20.
            Assert.Equal(20, value.Value);

            value.ResetModifiers();
            Assert.Equal(10, value.Value);
        }
    }
}
