/*
 * Two xUnit facts check spell rules straight on their models, with no match running. The first
 * applies a ShieldModifier with a Spell-only source filter to three hand-built damage records and
 * reads their Damage back. The second fills a SpellPowerModifierModel with flat modifiers for one
 * of two players and queries it for both. The class joins the xUnit collection GlobalContext, so
 * xUnit never runs it in parallel with other test classes in that collection.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.DamageModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Helpers.Filters;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Modifiers.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// Rules of the spell system that hold on their own: a shield taking its power off spell hits,
    /// and spell power modifiers stacking per player.
    /// </summary>
    [Collection("GlobalContext")]
    public class SpellRuleTests
    {
        /// <summary>
        /// Each call gives a new player with its own profile id and the match player id passed in;
        /// the caster and the opponent below get 0 and 1.
        /// </summary>
        private static SuperSpellPlayer NewPlayer(string id, int matchPlayerId)
        {
            var player = new SuperSpellPlayer(new PlayerProfileVO(new PlayerId(id)), null, 100, false);
            player.SetMatchPlayerId(matchPlayerId);
            return player;
        }

        [Fact]
        public void ShieldTakesItsPowerOffSpellHitsOnly()
        {
            // As the shield spell builds it: only damage from spells goes through its filter.
            var shield = new ShieldModifier(null, 4)
            {
                Filter = new SourceTypeDamageFilter(new[] { EDamageSourceTypes.Spell })
            };

            var spellHit = DealDamageVO.Create(null, null, 10, new SpellDamageSource(null));
            var smallSpellHit = DealDamageVO.Create(null, null, 3, new SpellDamageSource(null));
            var tokenHit = DealDamageVO.Create(null, null, 10, new TokenDamageSource(null));

            // The one shield is applied to all three hits in turn, so the later hits see whatever
            // state the earlier ones left behind.
            shield.ModifyDamage(spellHit);
            shield.ModifyDamage(smallSpellHit);
            shield.ModifyDamage(tokenHit);

            // 10 - 4 = 6 for the full spell hit.
            Assert.Equal(6, (int)spellHit.Damage);
            // 3 - 4 would be -1, so the expected 0 means the damage stops at zero. The hit still
            // loses its whole 3 after the first hit took 4, so that hit did not use the shield up.
            Assert.Equal(0, (int)smallSpellHit.Damage);
            // A token source fails the Spell-only filter, so this hit keeps its full 10.
            Assert.Equal(10, (int)tokenHit.Damage);
        }

        [Fact]
        public void SpellPowerModifiersStackForTheirPlayerOnly()
        {
            var model = new SpellPowerModifierModel();
            var caster = NewPlayer("caster", 0);
            var opponent = NewPlayer("opponent", 1);
            var first = new FlatDamageModifier(3);
            var second = new FlatDamageModifier(2);

            // Both modifiers go to the caster only; the opponent gets none.
            model.AddModifier(caster, first);
            model.AddModifier(caster, second);

            // The caster's base of 10 loses 3 and then 2, giving 5. The opponent has no modifiers
            // and gets the base 10 back unchanged.
            Assert.Equal(5, (int)model.GetModifier(caster, 10));
            Assert.Equal(10, (int)model.GetModifier(opponent, 10));

            model.RemoveModifier(caster, first);

            // With the 3 removed only the 2 is left, so 10 - 2 = 8. Removing the first modifier
            // leaves the second one in place.
            Assert.Equal(8, (int)model.GetModifier(caster, 10));
        }
    }
}
