/*
 * Animates one before-and-after value row inside the spell upgrade dialog. Setup shows the old
 * value and clears the delta. Show sets the IsVisible animator flag, and entering the ShowUpgrade
 * state runs a coroutine that counts the delta up and then calls the stored finish callback.
 * ShowInstant marks the widget as skipped and jumps both the animation and the text to their end
 * state.
 */
using System;
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellUpgrade
{
    public class SpellValueUpgradeWidget : AWidget
    {
        [SerializeField] private AdvancedAnimator animator;
        
        [SerializeField] private Image    categoryIcon;
        [SerializeField] private LocalizedTextComponent categoryNameTxt;
        [SerializeField] private LocalizedTextComponent valueTxt;
        [SerializeField] private LocalizedTextComponent newValueTxt;
        
        [SerializeField] private float valueAnimationLength = 0.2f;

        /// <summary>
        /// Finish callback from the latest Show call; Show without an argument clears it, so only
        /// the widget given a callback reports back.
        /// </summary>
        private Action callback;
        
        /// <summary>
        /// New value minus old value, the only number the widget animates: 12 to 15 stores 3.
        /// </summary>
        private int deltaValue;

        /// <summary>
        /// Reset by Setup and set by ShowInstant, so a skipped widget does not restart the count-up
        /// when its animator later enters ShowUpgrade.
        /// </summary>
        private bool isSkipped;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            
            animator.Animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "ShowUpgrade", OnShowUpgrade);
        }

        private void OnShowUpgrade()
        {
            if (!isSkipped)
            {
                StartCoroutine(AnimateValue());
            }
        }

        public void Setup(Sprite icon, ILocalizedText title, int oldValue, int newValue)
        {
            deltaValue = newValue - oldValue;
            isSkipped  = false;
            
            categoryIcon.sprite = icon;
            categoryNameTxt.SetText(title);
            valueTxt.SetText(new LocalizedNumber(oldValue));
            // The delta text stays empty until the count-up or ShowInstant fills it.
            newValueTxt.SetText(EmptyText.Instance);
        }

        public void ShowInstant()
        {
            isSkipped = true;
            StopAllCoroutines();
            SetVisible(true);
            // Starts the Show state at normalized time 0.99, so the animation appears almost
            // finished at once.
            animator.Animator.Play("Show", 0, 0.99f);
            newValueTxt.SetText(new LocalizedRewardAmount(deltaValue));
        }
        
        public void Show(Action finishedCallback = null)
        {
            callback = finishedCallback;
            SetVisible(true);
        }

        public void Hide()
        {
            StopAllCoroutines();
            SetVisible(false);
        }

        private void SetVisible(bool isVisible)
        {
            animator.SetBool("IsVisible", isVisible);
        }

        /// <summary>
        /// Counts the shown delta from 0 to deltaValue over valueAnimationLength seconds, then
        /// writes the exact delta and calls the finish callback; a delta of 3 over 0.2 s shows 0,
        /// 1, 2 and then 3.
        /// </summary>
        private IEnumerator AnimateValue()
        {
            var valueNumber = new LocalizedRewardAmount(0);

            float duration = 0;
            while (duration < valueAnimationLength)
            {
                float progress = duration / valueAnimationLength;
                int currentValue = Mathf.RoundToInt(Mathf.Lerp(0, deltaValue, progress));
                
                valueNumber.SetAmount(currentValue);
                newValueTxt.SetText(valueNumber);
                
                yield return null;
                // Time is added after the yield, so the first frame shows 0, and the loop stops
                // before progress reaches 1, which the final assignment covers.
                duration += Time.deltaTime;
            }
            
            valueNumber.SetAmount(deltaValue);
            newValueTxt.SetText(valueNumber);
            
            callback.TryInvoke();
        }
    }
}
