/*
 * Holds the outcome of a spell upgrade: the upgraded spell, the spell points spent, and the hero
 * level and XP before and after.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs
{
    public class SpellUpgradeResult
    {
        public SpellUpgradeResult()
        {
        }

        public SpellVO Spell { get; set; }

        public int PreviousHeroLevel { get; set; }

        public int NewHeroLevel { get; set; }

        public int ConsumedSpellPoints { get; set; }

        public int RequiredHeroXp { get; set; }

        public int PreviousHeroXp { get; set; }

        public int EarnedHeroXp { get; set; }

        /// <summary>
        /// This is true only when the new level is strictly above the previous one. For example, 4
        /// → 5 is a level-up, and 5 → 5 is not.
        /// </summary>
        public bool HeroLevelUp
        {
            get
            {
                return this.NewHeroLevel > this.PreviousHeroLevel;
            }
        }
    }
}
