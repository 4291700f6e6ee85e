/*
 * Shows one hero's rune reward after a match and animates the hero's count from its value before
 * the reward to its new value. SetReward fills in the texts, the progress bars and the hero
 * preview, and picks either the unlock-progress view or the plain rune total. Show sets the
 * animator's IsVisible flag and stores a callback. When the animator leaves its Show state,
 * OnShowFinished starts one of two coroutines; each counts up over progressUpdateDuration seconds
 * and then invokes the callback. ShowInstantly jumps straight to the end of the animation and
 * writes the final numbers without running either coroutine.
 */
using System;
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.NewMatchResult
{
    public class HeroRuneRewardCell : AWidget
    {
        private static class Parameters
        {
            /// <summary>
            /// The hash is computed once, so SetBool does not hash the parameter name again on
            /// every call; the animator must declare a bool named IsVisible.
            /// </summary>
            public static readonly int IsVisible = Animator.StringToHash(nameof(IsVisible));
        }
        
        [SerializeField]                        private Animator                  animator;
        [SerializeField]                        private LocalizedTextComponent    heroNameTxt;
        [SerializeField]                        private LocalizedTextComponent    shardProgressTxt;
        [SerializeField]                        private ProgressBar               oldAmountProgressBar;
        [SerializeField]                        private ProgressBar               newAmountProgressBar;
        [SerializeField]                        private HeroAnchor                heroAnchor;
        [SerializeField]                        private float                     progressUpdateDuration = 0.5f;
        [SerializeField]                        private LocalizedTextComponent    shardAmountTxt;

        [SerializeField]                        private LocalizedTextComponent    totalAmountTxt;

        [SerializeField]                        private GameObject                unlockProgressContainer;
        [SerializeField]                        private GameObject                runeAmountContainer;
        /// <summary>
        /// Set by Show and cleared right after it is invoked in OnAnimationFinished.
        /// </summary>
        private                                 Action                            showFinishedCallback;
        private                                 int                               currentShardAmount;
        private                                 int                               oldShardAmount;
        private                                 int                               requiredShardAmount;
        /// <summary>
        /// True while the hero is still locked; the cell then animates the unlock progress instead
        /// of the rune total.
        /// </summary>
        private                                 bool                              showProgress;
        /// <summary>
        /// Set by ShowInstantly so that the later state-left event of Show does not start the
        /// counting coroutines over the final result.
        /// </summary>
        private                                 bool                              skipped;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            // Calls OnShowFinished when the animator leaves the state named Show, the same state
            // ShowInstantly jumps into through nameof(Show).
            animator.AddEventListener(EAnimatorStateEventTypes.StateLeft, "Show", OnShowFinished);
        }

        public void SetReward(HeroRunesReward reward)
        {
            this.shardAmountTxt.SetText(new LocalizedRewardAmount(reward.Runes));
            
            CharacterDefinition      characterDefinition = reward.Hero.CharacterDefinition;
            heroAnchor.SetHero(Instantiate(characterDefinition.UiSpinePrefab), -1f);
            heroNameTxt.SetText(new LocalizedText(characterDefinition.Details.CharacterName));

            // The hero's rune count already includes this reward, so the starting value is found
            // by subtraction. For example, 50 runes owned, 20 rewarded and 100 required give an
            // old amount of 30, bars at 0.3 and 0.5, and text parameters 30 and 100.
            this.currentShardAmount   = reward.Hero.Runes.Value;
            this.requiredShardAmount = (int) characterDefinition.RunesToUnlock;
            this.oldShardAmount      = currentShardAmount - reward.Runes;

            // Only oldAmountProgressBar is moved later, from this ratio toward the new one.
            oldAmountProgressBar.SetProgress(oldShardAmount / (float) requiredShardAmount);
            newAmountProgressBar.SetProgress(currentShardAmount / (float) requiredShardAmount);

            shardProgressTxt.SetText(new LocalizedText("label_shardProgress_matchResult", oldShardAmount, requiredShardAmount));
            totalAmountTxt.SetText(new LocalizedNumber(oldShardAmount));

            // Locked heroes show the unlock-progress container and unlocked heroes show the
            // rune-amount container, never both.
            showProgress = reward.Hero.IsLocked();
            unlockProgressContainer.SetActive(showProgress);
            runeAmountContainer.SetActive(!showProgress);
        }

        public void Hide()
        {
            SetVisible(false);
        }

        private void SetVisible(bool isVisible)
        {
            animator.SetBool(Parameters.IsVisible, isVisible);
        }

        public void Show(Action finishedCallback)
        {
            // Cleared here so that a cell shown instantly before still animates normally on this
            // call.
            skipped = false;
            showFinishedCallback = finishedCallback;
            SetVisible(true);
        }

        public void ShowInstantly()
        {            
            skipped = true;
            // Stops a counting coroutine that may be running, so it cannot overwrite the final
            // values written below.
            StopAllCoroutines();
            SetVisible(true); 
            // Starts the Show state at 0.999 of its normalized time, so the near-final frame
            // appears at once. Leaving the state later still raises the state-left event, which
            // the skipped flag ignores.
            animator.Play(nameof(Show), 0, 0.999f);
            // Clamped because a hero can own more runes than required; for example, 120 of 100
            // keeps the bar at 1.
            oldAmountProgressBar.SetProgress(Mathf.Clamp01(currentShardAmount / (float) requiredShardAmount));
            shardProgressTxt.SetText(new LocalizedText("label_shardProgress_matchResult", currentShardAmount, requiredShardAmount));
            totalAmountTxt.SetText(new LocalizedNumber(currentShardAmount));
        }

        private void OnShowFinished()
        {
            if (skipped)
            {
                return;
            }
            
            // Stops any earlier run, so two coroutines never write the same texts if the
            // state-left event fires again.
            StopAllCoroutines();

            if (showProgress)
            {
                StartCoroutine(UpdateProgress());
            }
            else
            {
                StartCoroutine(UpdateTotalAmount());
            }
        }

        private IEnumerator UpdateTotalAmount()
        {
            float            duration        = 0f;
            LocalizedNumber amountText = new LocalizedNumber(oldShardAmount);

            while (duration < progressUpdateDuration)
            {
                // duration grows by Time.deltaTime after each yielded frame. With a 0.5 s
                // duration, after 0.25 s the shown amount is RoundToInt(Lerp(30, 50, 0.5)) = 40.
                float timeProgress = duration / progressUpdateDuration;
                int   currentAmount      = Mathf.RoundToInt(Mathf.Lerp(oldShardAmount, currentShardAmount, timeProgress));

                amountText.SetNumber(currentAmount);
                totalAmountTxt.SetText(amountText);

                yield return null;
                duration += Time.deltaTime;
            }
            
            // The loop ends before timeProgress reaches 1, so the exact final amount is written
            // before the callback runs.
            amountText.SetNumber(currentShardAmount);
            totalAmountTxt.SetText(amountText);
            OnAnimationFinished();
        }

        private IEnumerator UpdateProgress()
        {
            float            duration        = 0f;
            LocalizedText amountText = new LocalizedText("label_shardProgress_matchResult");

            // The bar ratios are clamped but the counted text uses the raw amounts, so going from
            // 90 to 120 of 100 moves the bar from 0.9 to 1 while the text counts up to 120.
            float oldProgress = Mathf.Clamp01(oldShardAmount / (float) requiredShardAmount);
            float newProgress = Mathf.Clamp01(currentShardAmount / (float) requiredShardAmount);

            while (duration < progressUpdateDuration)
            {
                float timeProgress = duration / progressUpdateDuration;
                float progress    = Mathf.Lerp(oldProgress, newProgress, timeProgress);
                int   currentAmount      = Mathf.RoundToInt(Mathf.Lerp(oldShardAmount, currentShardAmount, timeProgress));

                oldAmountProgressBar.SetProgress(progress);
                // The same LocalizedText instance is reused each frame with new parameters.
                amountText.SetParameters(currentAmount, requiredShardAmount);
                shardProgressTxt.SetText(amountText);

                yield return null;
                duration += Time.deltaTime;
            }
            
            oldAmountProgressBar.SetProgress(newProgress);
            amountText.SetParameters(currentShardAmount, requiredShardAmount);
            shardProgressTxt.SetText(amountText);
            OnAnimationFinished();
        }
        
        private void OnAnimationFinished()
        {
            // Cleared after the call, so the callback runs at most once per Show.
            if (showFinishedCallback != null)
            {
                showFinishedCallback();
                showFinishedCallback = null;
            }
        }
    }
}
