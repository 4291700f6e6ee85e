/*
 * Spell points awarded to one spell of a hero. Amount returns the points, so they add into Reward
 * totals. DidUnlockSpell reports whether this reward is what first gave the spell points. Sort is
 * a comparison for List.Sort.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
    public class SpellPointsReward : IReward
    {
        public ERewardType RewardType
        {
            get { return ERewardType.SPELL_POINTS; }
        }

        public Character Hero { get; set; }
        public SpellVO Spell { get; set; }

        public int SpellPoints { get; set; }


        public int Amount
        {
            get { return SpellPoints; }
        }

        public bool DidUnlockSpell
        {
            get
            {
                // Points the spell held before this reward: paid plus current points minus the
                // awarded points. For example, paid 0, current 5 and reward 5 give 0, so the
                // result is true when the slot definition's DefaultSlotIndex is negative.
                var realValue = (int)Spell.PaidSpellPoints+(int)Spell.SpellPoints-SpellPoints;
                return realValue <= 0 && Spell.SpellSlotDefinition.DefaultSlotIndex < 0;
            }
        }

        /// <summary>
        /// Sorts in ascending order by hero SortingOrder, then mana type id, then category level,
        /// then spell start level; each key is used only when all the earlier keys are equal.
        /// </summary>
        public static int Sort( SpellPointsReward x, SpellPointsReward y )
        {
            var xHeroPrio = (int)x.Hero.CharacterDefinition.SortingOrder;
            var yHeroPrio = (int)y.Hero.CharacterDefinition.SortingOrder;

            var value = xHeroPrio.CompareTo( yHeroPrio );

            if( value == 0 )
            {
                var xType = (int)x.Spell.SpellDefinition.ManaType.Id;
                var yType = (int)y.Spell.SpellDefinition.ManaType.Id;
                value = xType.CompareTo( yType );
            }

            if( value == 0 )
            {
                var xLvl = (int)x.Spell.SpellDefinition.Category.Level;
                var yLvl = (int)y.Spell.SpellDefinition.Category.Level;
                value = xLvl.CompareTo( yLvl );
            }

            if( value == 0 )
            {
                var xLvl = (int)x.Spell.SpellDefinition.StartLevel;
                var yLvl = (int)y.Spell.SpellDefinition.StartLevel;
                value = xLvl.CompareTo( yLvl );
            }

            return value;
        }
    }
}
