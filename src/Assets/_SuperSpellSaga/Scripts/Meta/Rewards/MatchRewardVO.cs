/*
 * Splits a Reward into the parts a match result shows: stage points, soft currency, hard currency
 * and hero rune entries. It also records whether any of the three value rewards was marked as an
 * extended match reward. The Has properties test for null, so an object built with the
 * parameterless constructor, where every part is unset, reports nothing.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
    public class MatchRewardVO
    {
        public SimpleValueReward StagePoints { get; set; }
        public SimpleValueReward SoftCurrency { get; set; }
        public SimpleValueReward HardCurrency { get; set; }
        public List<HeroRunesReward> HeroRunes;
        public bool IsExtendedMatchReward { get; set; }

        public MatchRewardVO()
        {
        }

        /// <summary>
        /// GetReward returns the first entry of each type. If that entry is not a
        /// SimpleValueReward, the field stays null.
        /// </summary>
        public MatchRewardVO( Reward reward )
        {
            StagePoints = reward.GetReward<SimpleValueReward>( ERewardType.STAGE_POINTS );
            SoftCurrency = reward.GetReward<SimpleValueReward>( ERewardType.SOFT_CURRENCY );
            HardCurrency = reward.GetReward<SimpleValueReward>( ERewardType.HARD_CURRENCY );
            IsExtendedMatchReward = IsExtendedMatchRewardBonus( StagePoints )
                              || IsExtendedMatchRewardBonus( SoftCurrency )
                              || IsExtendedMatchRewardBonus( HardCurrency );
            HeroRunes = new List<HeroRunesReward>();
            // Collects every HeroRunesReward by its runtime type, whatever its RewardType value.
            reward.GetRewards( HeroRunes );
        }

        private bool IsExtendedMatchRewardBonus( SimpleValueReward reward )
        {
            return reward != null && reward.WasExtendedMatchReward;
        }

        public bool HasRunes
        {
            get { return HeroRunes != null && HeroRunes.Count > 0; }
        }

        public bool HasSoftCurrency
        {
            // A reward entry with Value 0 counts as no soft currency.
            get { return SoftCurrency != null && SoftCurrency.Value > 0; }
        }

        public bool HasHardCurrency
        {
            get { return HardCurrency != null && HardCurrency.Value > 0; }
        }
    }
}
