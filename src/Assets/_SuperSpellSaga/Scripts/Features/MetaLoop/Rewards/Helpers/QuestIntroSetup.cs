/*
 * An intro setup for quest rewards that carries the main hero. The condition type is fixed to
 * QUEST, so RewardsDialog picks the quest intro entry and QuestRewardIntro can cast to this type.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers
{
    public class QuestIntroSetup : RewardIntroSetup
    {
        public readonly Character MainHero;
        
        public QuestIntroSetup(Character mainHero) : base(EConditionType.QUEST)
        {
            MainHero = mainHero;
        }
    }
}
