/*
 * Plays an intro animation on demand and reports back once its hide animation has finished.
 * InitializeWidget registers a listener for leaving the "Hide" state and keeps the animator off
 * until needed. PlayIntro stores the callback, enables the animator and jumps to the "Intro"
 * state. Hide only fires the trigger. Leaving "Hide" runs OnFinished, which collapses the widget,
 * calls the stored callback and switches the animator off again. The generic subclass routes the
 * untyped Setup to a typed overload.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
    public class RewardIntro : AWidget
    {
        [SerializeField] private Animator animator;

        private static readonly int IntroState = Animator.StringToHash("Intro");
        private static readonly int HideState = Animator.StringToHash("Hide");
        /// <summary>
        /// This hashes the same string as HideState, but it is used as a trigger parameter, while
        /// HideState identifies the animator state.
        /// </summary>
        private static readonly int HideTrigger = Animator.StringToHash("Hide");
        private Action finishedCallback;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            
            animator.AddEventListener(EAnimatorStateEventTypes.StateLeft, HideState, OnFinished);

            // The animator stays off until PlayIntro, so nothing animates right after
            // initialization.
            animator.enabled = false;
        }

        private void OnFinished()
        {
            // Scaling to zero hides the widget without deactivating it, so its animator and
            // listener stay intact.
            transform.localScale = Vector3.zero;
            finishedCallback.TryInvoke();
            animator.enabled = false;
        }

        public void PlayIntro(Action finishedCallback)
        {
            // A second call replaces the earlier callback, so only the most recent one is invoked.
            this.finishedCallback = finishedCallback;

            animator.enabled = true;

            animator.Play(IntroState);
        }

        public void Hide()
        {
            animator.SetTrigger(HideTrigger);
        }

        public virtual void Setup(RewardIntroSetup setup)
        {
        }
    }
    
    public class RewardIntro<T> : RewardIntro where T : RewardIntroSetup
    {
        public sealed override void Setup(RewardIntroSetup setup)
        {
            base.Setup(setup);

            // The cast throws InvalidCastException if the setup is not a T.
            Setup((T) setup);
        }

        protected virtual void Setup(T setup)
        {
        }
    }
}
