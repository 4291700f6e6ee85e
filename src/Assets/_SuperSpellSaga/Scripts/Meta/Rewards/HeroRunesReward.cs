/*
 * Reward of runes for one hero; Amount returns the rune count, so Reward.GetRewardAmount adds it
 * into totals.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
    public class HeroRunesReward : IReward
    {
        #region IReward implementation

        public ERewardType RewardType
        {
            get { return ERewardType.HERO_RUNES; }
        }

        #endregion

        public Character Hero { get; set; }
        public int Runes { get; set; }

        public int Amount
        {
            get { return Runes; }
        }

        public bool UnlockedHero
        {
            get
            {
                // True when the hero is not locked, needs a positive number of runes to unlock,
                // and currently holds fewer runes than this reward. For example, Runes 10 and
                // Hero.Runes.Value 6 gives true; Hero.Runes.Value 12 gives false.
                return !Hero.IsLocked() && (int)Hero.CharacterDefinition.RunesToUnlock > 0 && Hero.Runes.Value < Runes;
            }
        }
    }
}
