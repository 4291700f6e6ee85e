/*
 * The base intro setup. It carries the condition type that RewardsDialog matches against its intro
 * entries. Subclasses add the data that specific intros need.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers
{
    public class RewardIntroSetup
    {
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public EConditionType RewardConditionType { get; private set; }

        public RewardIntroSetup(EConditionType rewardConditionType)
        {
            RewardConditionType = rewardConditionType;
        }
    }
}
