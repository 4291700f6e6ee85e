/*
 * Reward with a plain numeric value whose type is set by its creator; MatchRewardVO reads
 * WasExtendedMatchReward.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
    public class SimpleValueReward : IReward
    {
        public ERewardType RewardType { get; set; }
        public int Value { get; set; }
        public bool WasExtendedMatchReward { get; set; }

        public int Amount
        {
            get { return Value; }
        }
    }
}
