/*
 * Quest entry inside a Reward; Amount is always 1, so totals count quest entries, not a quantity.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
    public class QuestReward : IReward
    {
        public int Amount
        {
            get { return 1; }
        }

        public ERewardType RewardType { get; set; }
        public RewardDefinition RewardDefinition { get; set; }
    }
}
