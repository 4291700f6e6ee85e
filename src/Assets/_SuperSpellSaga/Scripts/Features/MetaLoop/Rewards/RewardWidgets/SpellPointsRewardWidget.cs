/*
 * Shows spell point rewards one at a time through an Animator, advancing on pointer clicks and on
 * animator state events. SetRewards stores a sorted copy of the rewards. ShowRewards starts at
 * index -1, and ShowNextReward sets the animator's new-spell and upgrade flags for each reward;
 * leaving the "Hide" or "Hide New Spell" state calls it again. Entering "Wait For Click" starts
 * the progress fill. A click during presenting skips to the end of the intro, and a click while
 * waiting fires NextStep. After the last reward the list is cleared and Finish is called.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.QuestRewardDialog;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityUtilities.Animation;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.RewardWidgets
{
    public class SpellPointsRewardWidget : RewardWidget<SpellPointsReward>, IPointerDownHandler
    {
        /// <summary>
        /// Presenting runs from the NextStep trigger until progress is shown or a click skips it;
        /// WaitForClick lets the next click advance; None follows the last reward.
        /// </summary>
        private enum EShowStates
        {
            None,
            Presenting,
            WaitForClick
        }

        /// <summary>
        /// Hashes computed once; "Spell Intro" and "New Spell Intro" are state names passed to
        /// Play, and the others are animator parameters.
        /// </summary>
        private class Parameters
        {
            public static readonly int NextStep = Animator.StringToHash("NextStep");
            public static readonly int IsNewSpell = Animator.StringToHash("IsNewSpell");
            public static readonly int IsUpgradeable = Animator.StringToHash("IsUpgradeable");
            public static readonly int ShowUpgrade = Animator.StringToHash("ShowUpgrade");
            public static readonly int SpellIntro = Animator.StringToHash("Spell Intro");
            public static readonly int NewSpellIntro = Animator.StringToHash("New Spell Intro");
        }

        private EShowStates currentState = EShowStates.None;
        private bool isNewSpell = false;
        private EUpgradeState spellUpgradeState = EUpgradeState.NotUpgradeable;

        [SerializeField] private SpellPointRewardVisualizer rewardWidget;
        [SerializeField] private Animator animator;
        [SerializeField] private LocalizedTextComponent spellCountTxt;
        private LocalizedText counterText;
        private int currentIndex = 0;
        private List<SpellPointsReward> rewardList;

        /// <summary>
        /// WasUpgradeableBefore means the points before this reward already covered the cost;
        /// IsNowUpgradeable means this reward pushed the points over the cost.
        /// </summary>
        private enum EUpgradeState
        {
            NotUpgradeable,
            WasUpgradeableBefore,
            IsNowUpgradeable,
        }

        /// <summary>
        /// Treats the spell's current points as already including the reward. Example with cost 10
        /// and 12 points: a reward of 5 leaves 7 before it, giving IsNowUpgradeable, while a reward
        /// of 2 leaves 10, giving WasUpgradeableBefore. Without a next level the result is
        /// NotUpgradeable.
        /// </summary>
        private EUpgradeState GetUpgradeState(SpellPointsReward reward)
        {
            EUpgradeState state = EUpgradeState.NotUpgradeable;
            if (reward.Spell.HasNextLevel())
            {
                SpellUpgradeCost upgradeCost = reward.Spell.GetUpgradeCost();
                bool couldUpgradeNow = reward.Spell.SpellPoints >= upgradeCost.SpellPoints;
                if (couldUpgradeNow)
                {
                    bool couldUpgradeBefore = reward.Spell.SpellPoints - reward.SpellPoints >= upgradeCost.SpellPoints;
                    if (couldUpgradeBefore)
                    {
                        state = EUpgradeState.WasUpgradeableBefore;
                    }
                    else
                    {
                        state = EUpgradeState.IsNowUpgradeable;
                    }
                }
            }

            return state;
        }

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            // Initial capacity only; longer reward lists grow it.
            this.rewardList = new List<SpellPointsReward>(25);
            this.counterText = new Features.Localization.Entities.LocalizedText("label_counter_spellPointRewards");
            // These state events drive the sequence: entering "Wait For Click" starts the progress
            // display, and leaving either hide state moves on to the next reward.
            this.animator.AddEventListener(UnityUtilities.Animation.AnimationEvents.Helpers.EAnimatorStateEventTypes.StateEntered, "Wait For Click", OnIntroFinished);
            this.animator.AddEventListener(UnityUtilities.Animation.AnimationEvents.Helpers.EAnimatorStateEventTypes.StateLeft, "Hide", OnSpellHidden);
            this.animator.AddEventListener(UnityUtilities.Animation.AnimationEvents.Helpers.EAnimatorStateEventTypes.StateLeft, "Hide New Spell", OnSpellHidden);
        }

        private void OnSpellHidden()
        {
            ShowNextReward();
        }

        public override void SetRewards(List<SpellPointsReward> rewards)
        {
            this.rewardList.Clear();
            this.rewardList.AddRange(rewards);
            // Display order follows the SpellPointsReward.Sort comparer, not the order passed in.
            this.rewardList.Sort(SpellPointsReward.Sort);
        }

        protected override void ShowRewards()
        {
            // Starts at -1 so the increment in ShowNextReward lands on index 0.
            currentIndex = -1;
            ShowNextReward();
        }


        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            // A click mid-intro sets WaitForClick first, so that when "Wait For Click" is entered,
            // OnIntroFinished shows the fill instantly instead of animating it. Play then jumps
            // the intro state on layer 0 to normalized time 0.999, its last frame.
            if (this.currentState == EShowStates.Presenting)
            {
                this.currentState = EShowStates.WaitForClick;
                this.rewardWidget.ShowProgressInstantly();
                if (this.isNewSpell)
                {
                    this.animator.Play(Parameters.NewSpellIntro, 0, 0.999f);
                }
                else
                {
                    this.animator.Play(Parameters.SpellIntro, 0, 0.999f);
                }

                // Unlike ShowNextReward, which flags only WasUpgradeableBefore up front, a skip
                // flags both upgradeable states at once.
                this.animator.SetBool(Parameters.IsUpgradeable, this.spellUpgradeState != EUpgradeState.NotUpgradeable);
            }
            else if (this.currentState == EShowStates.WaitForClick)
            {
                // Advances the animator; the next reward appears only when a "Hide" or "Hide New
                // Spell" state is left.
                this.animator.SetTrigger(Parameters.NextStep);
            }
        }

        private void ShowNextReward()
        {
            currentIndex++;

            if (currentIndex < rewardList.Count)
            {
                SpellPointsReward reward = rewardList[currentIndex];
                this.isNewSpell = reward.DidUnlockSpell;
                this.animator.SetBool(Parameters.IsNewSpell, this.isNewSpell);
                this.spellUpgradeState = GetUpgradeState(reward);
                // Before the intro, only an upgrade that was already possible is flagged; a newly
                // reached upgrade is revealed by OnProgressShown after the fill.
                this.animator.SetBool(Parameters.IsUpgradeable, this.spellUpgradeState == EUpgradeState.WasUpgradeableBefore);
                rewardWidget.SetReward(reward);

                this.currentState = EShowStates.Presenting;
                this.animator.SetTrigger(Parameters.NextStep);
                // The counter is 1-based: the third of five rewards passes 3 and 5.
                this.counterText.SetParameters(currentIndex + 1, rewardList.Count);
                this.spellCountTxt.SetText(this.counterText);
            }
            else
            {
                this.currentState = EShowStates.None;
                // Cleared so that HasRewardsToShow reports false until SetRewards is called again.
                rewardList.Clear();
                Finish();
            }
        }

        protected override bool HasRewardsToShow()
        {
            return this.rewardList.Count > 0;
        }

        /// <summary>
        /// Runs on entering "Wait For Click". Presenting here means no skip happened, so progress
        /// animates and OnProgressShown follows.
        /// </summary>
        private void OnIntroFinished()
        {
            if (this.currentState == EShowStates.Presenting)
            {
                this.rewardWidget.ShowProgress(OnProgressShown);
            }
            else
            {
                rewardWidget.ShowProgressInstantly();
            }
        }

        private void OnProgressShown()
        {
            if (this.spellUpgradeState == EUpgradeState.IsNowUpgradeable)
            {
                this.animator.SetTrigger(Parameters.ShowUpgrade);
                this.animator.SetBool(Parameters.IsUpgradeable, true);
            }

            // Only from here does an unskipped reward accept the click that fires NextStep.
            this.currentState = EShowStates.WaitForClick;
        }
    }
}
