/*
 * A context-menu tool that opens RewardsDialog with test data. ShowWithPredefined puts the rewards
 * in the dialog context. ShowDialog opens it with only an intro, so the dialog waits for
 * RewardsReceivedSignal. ShowAndReceive does that and then dispatches the rewards. CreateReward
 * builds the list from the serialized counts and changes rune values on live characters in the
 * game state.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards
{
    public class RewardDialogTester : MonoBehaviour
    {
        [SerializeField] private RewardDefinition testReward;

        /// <summary>
        /// The hero rune, unlocked hero and spell point counts set how many rewards of each kind
        /// are added.
        /// </summary>
        [SerializeField] private int heroRunes = 3;
        [SerializeField] private int unlockedHeroes = 3;
        [SerializeField] private int spellPoints = 3;

        [SerializeField] private EConditionType conditionType;

        /// <summary>
        /// These values add a reward only when they are above zero.
        /// </summary>
        public int SoftCurrency;
        public int HardCurrency;
        public int StagePoints;

        [ContextMenu("Show and receive")]
        public void ShowAndReceive()
        {
            // The dialog is opened first because RewardsDialog subscribes to RewardsReceivedSignal
            // in OnOpen only when its context carries no rewards.
            ShowDialog();
            ReceiveRewards();
        }
        
        [ContextMenu("Show with predefined")]
        public void ShowWithPredefined()
        {
            var context = new RewardsDialogContext();

            context.IntroSetup = CreateIntroSetup();
            // With rewards already in the context, the dialog skips waiting for the signal.
            context.Rewards = CreateReward();
            
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<RewardsDialog>(context);
        }

        [ContextMenu("Show dialog")]
        public void ShowDialog()
        {
            var context = new RewardsDialogContext();
            
            context.IntroSetup = CreateIntroSetup();
            
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<RewardsDialog>(context);
        }

        private RewardIntroSetup CreateIntroSetup()
        {
            switch (conditionType)
            {
                // A quest intro needs the active character, so it gets a QuestIntroSetup. Other
                // condition types get the base setup, which the dialog matches against its entries
                // or replaces with its default intro.
                case EConditionType.QUEST:

                    var model = GlobalContext.GetModel<IGameState>();

                    return new QuestIntroSetup(model.Profile.ActiveCharacter);
                
                default:
                    return new RewardIntroSetup(conditionType);
            }
        }

        [ContextMenu("Receive Rewards")]
        void ReceiveRewards()
        {
            // A new list is built on each call.
            var rewards = CreateReward();

            GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(rewards);
        }

        private Reward CreateReward()
        {
            var rewardList = new List<IReward>();

            if (SoftCurrency > 0)
            {
                rewardList.Add(new SimpleValueReward
                {
                    RewardType = ERewardType.SOFT_CURRENCY,
                    WasExtendedMatchReward = false,
                    Value = SoftCurrency
                });
            }

            if (HardCurrency > 0)
            {
                rewardList.Add(new SimpleValueReward
                {
                    RewardType = ERewardType.HARD_CURRENCY,
                    WasExtendedMatchReward = false,
                    Value = HardCurrency
                });
            }

            if (StagePoints > 0)
            {
                rewardList.Add(new SimpleValueReward
                {
                    RewardType = ERewardType.STAGE_POINTS,
                    WasExtendedMatchReward = false,
                    Value = StagePoints
                });
            }

            // This loop runs once, so it adds exactly one map reward using testReward.
            for (int i = 0; i < 1; i++)
            {
                rewardList.Add(new QuestReward
                {
                    RewardType = ERewardType.MAP_REWARD,

                    RewardDefinition = testReward
                });
            }

            // Each of these rewards points at the first spell of the active character and grants
            // 42 points.
            for (int i = 0; i < spellPoints; i++)
            {
                rewardList.Add(new SpellPointsReward
                {
                    Hero = GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter,
                    Spell = GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter.SpellTree.SpellList[0],
                    SpellPoints = 42
                });
            }

            for (int i = 0; i < heroRunes; i++)
            {
                // hero is active, if we add runes, the hero will be unlocked

                var hero = GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter;

                // Each iteration sets the active hero's runes to 500 before adding a reward of 12
                // runes.
                hero.Runes.Value = 500;

                rewardList.Add(new HeroRunesReward
                {
                    Hero = hero,
                    Runes = 12
                });
            }

            for (int i = 0; i < unlockedHeroes; i++)
            {
                // At least one character must match one of the two searches below.
                var characters = GlobalContext.GetModel<IGameState>().Profile.Characters;

                // prefer locked ones
                var hero = characters.Find(character =>
                               character.IsLocked() && character.CharacterDefinition.RunesToUnlock > 0) ??
                           characters.Find(character =>
                               !character.IsActive && character.CharacterDefinition.RunesToUnlock > 0);

                // Runes are set to exactly the unlock cost, and the reward grants that same
                // amount. For example, a cost of 30 gives Runes.Value 30 and a 30-rune reward.
                hero.Runes.Value = hero.CharacterDefinition.RunesToUnlock;

                rewardList.Add(new HeroRunesReward
                {
                    Hero = hero,
                    Runes = hero.CharacterDefinition.RunesToUnlock
                });
            }

            // The reward is tagged with the same condition type as the intro.
            return new Reward(conditionType, rewardList);
        }
    }
}
