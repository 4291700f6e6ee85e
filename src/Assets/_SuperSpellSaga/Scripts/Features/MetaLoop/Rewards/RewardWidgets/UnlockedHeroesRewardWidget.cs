/*
 * Shows heroes unlocked by hero rune rewards one at a time, driven by the Animator's IsVisible
 * flag and pointer clicks. SetRewards keeps only the rewards that unlocked a hero. ShowRewards
 * starts at index -1, and ShowNextHero sets the hero and makes the panel visible. Entering "Wait
 * For Click" marks the widget ready, and a click then clears IsVisible. Leaving the "Hide" state
 * shows the next hero, until the list runs out and Finish is called.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityUtilities.Animation;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.RewardWidgets
{
    public class UnlockedHeroesRewardWidget : RewardWidget<HeroRunesReward>, IPointerDownHandler
    {
        private static class Parameters
        {
            public static readonly int IsVisible = Animator.StringToHash("IsVisible");
            public static readonly int ShowState = Animator.StringToHash("Show");
        }
        
        /// <summary>
        /// Hiding ignores clicks between clearing IsVisible and the exit from "Hide".
        /// </summary>
        private enum EStates
        {
            None,
            Presenting,
            WaitingForClick,
            Hiding
        }


        [SerializeField] private HeroUnlockWidget unlockWidget;
        [SerializeField] private Animator animator;

        private int currentHeroIndex = 0;
        private List<Character> unlockedHeroes;

        /// <summary>
        /// Starts as None, so clicks before ShowRewards do nothing.
        /// </summary>
        private EStates currentState;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            this.unlockedHeroes = new List<Character>();

            this.animator.AddEventListener(UnityUtilities.Animation.AnimationEvents.Helpers.EAnimatorStateEventTypes.StateEntered, "Wait For Click", this.OnShowFinished);
            this.animator.AddEventListener(UnityUtilities.Animation.AnimationEvents.Helpers.EAnimatorStateEventTypes.StateLeft, "Hide", OnHidden);
        }

        private void OnHidden()
        {
            ShowNextHero();
        }

        public override void SetRewards(List<HeroRunesReward> rewards)
        {
            this.unlockedHeroes.Clear();
            // Rewards without an unlock are dropped, so the list can end up shorter than the
            // rewards or empty, in which case HasRewardsToShow returns false.
            foreach (HeroRunesReward reward in rewards)
            {
                if (reward.UnlockedHero)
                {
                    unlockedHeroes.Add(reward.Hero);
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (this.currentState == EStates.Presenting)
            {
                this.currentState = EStates.WaitingForClick;
                // Jumps the Show state on layer 0 to its end, so the next click can hide the hero.
                this.animator.Play(Parameters.ShowState, 0, 0.999f);
            }
            else if (this.currentState == EStates.WaitingForClick)
            {
                this.currentState = EStates.Hiding;
                this.animator.SetBool(Parameters.IsVisible, false);
            }
        }

        protected override void ShowRewards()
        {
            // Starts at -1 so the first increment selects index 0.
            this.currentHeroIndex = -1;
            ShowNextHero();
        }

        private void ShowNextHero()
        {
            this.currentHeroIndex++;
            if (this.currentHeroIndex < unlockedHeroes.Count)
            {
                this.currentState = EStates.Presenting;
                this.unlockWidget.SetHero(unlockedHeroes[currentHeroIndex]);
                this.animator.SetBool(Parameters.IsVisible, true);
            }
            else
            {
                // unlockedHeroes is kept, so HasRewardsToShow stays true until SetRewards replaces
                // the list.
                Finish();
            }
        }

        private void OnShowFinished()
        {
            this.currentState = EStates.WaitingForClick;
        }

        protected override bool HasRewardsToShow()
        {
            return unlockedHeroes.Count > 0;
        }
    }
}
