/*
 * Drives the win-count reward UI. It tracks current and required win points, shows progress as a
 * circle fill plus localized text, and moves an Animator between states such as Charging,
 * Collectable and Cooldown through its integer "State" parameter. GainPoint stores the new count
 * and fires a trigger. When the animator enters its GainPoint state, a listener starts a coroutine
 * that animates the fill. Cooldown time lives in an observable whose subscriber updates the
 * countdown text and returns the widget to Charging at zero. InitializeWidget must run before
 * SetState, SetCooldown or clicks, because it creates the timer and hooks up the button.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Meta;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using System.Linq;
using GameUtilities;
using DG.DeInspektor.Attributes;
using DG.Tweening;
using Assets._SuperSpellSaga.Scripts.Features.Observable;
using IAPBridge.Scripts.Store;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Animation;
using UnityUtilities.Communication.Signals.impl;
using Random = UnityEngine.Random;
using UnityEngine.UI.Extensions;
using DG.DeInspektor.Logging;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward
{
    public class WinCountRewardWidget : AWidget
    {
        #region INTERN

        /// <summary>
        /// Set through SetController. It decides whether a click collects the reward and carries
        /// out the collection.
        /// </summary>
        public interface IController
        {
            bool IsRewardCollectable();
            void OnCollectReward();
        }
        #endregion

        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(WinCountRewardWidget));

#pragma warning disable 0649

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private Button collectButton;

        [SerializeField]
        private UICircle victoryCountCircle;

        [SerializeField]
        private LocalizedTextComponent victoryCountText;

        [SerializeField]
        private TMPro.TextMeshProUGUI cooldownTxt;

        [SerializeField]
        private Transform attractionAnchor;

        [SerializeField]
        private PopupWidgetVisualizer infoVisualizer;

#pragma warning restore 0649

        //  ---------------------------
        //  FIELDS
        //  ---------------------------

        private CooldownTimer cooldownTimer;
        /// <summary>
        /// Used as a divisor in every progress calculation, so SetRequiredPointCount should be
        /// given a positive value before points are shown. With zero the fill fraction becomes
        /// infinite or NaN.
        /// </summary>
        private int requiredPoints;
        private int currentPoints;
        /// <summary>
        /// Handle of the running fill animation, kept so a new gain can stop it before starting
        /// another.
        /// </summary>
        private Coroutine runningPointAnimation;

        private WinCountRewardWidget.IController controller;

        public Transform AttractionAnchor { get {
            return attractionAnchor;    
        }  }

        public void SetController(WinCountRewardWidget.IController controller) {
            this.controller = controller;
        }

        #region LOGIC

        /// <summary>
        /// The State integer lets the animator transition normally. Instant mode also calls Play at
        /// normalized time 0 on layer 0, which jumps straight to the state named after the enum
        /// value, so those names must match. Entering Cooldown starts the timer; any other state
        /// stops it.
        /// </summary>
        public void SetState(EWinCountRewardStates state, bool instant) {
            animator.SetInteger("State", (int) state);
            if (instant) {
                animator.Play(state.ToString(), 0, 0);
            }

            if (EWinCountRewardStates.Cooldown == state) {
                cooldownTimer.Start();
            }
            else {
                ClearTimer();
            }
        }

        /// <summary>
        /// Subscriber of the timer's TimeLeft observable. While time remains it refreshes the
        /// countdown text. At 0 or below it switches to Charging, and that switch stops the timer.
        /// </summary>
        private void OnUpdateCooldown(float oldValue, float newValue) {
            if (cooldownTimer.TimeLeft.Value > 0) {
                UpdateCooldown();
            }
            else {
                SetState(EWinCountRewardStates.Charging, false);
            }
        }

        /// <summary>
        /// newAmount replaces the count; it is not added to it. The fill is not changed here but
        /// once the animator enters GainPoint. Reaching or passing the requirement, for example 3
        /// of 3, switches to Collectable.
        /// </summary>
        public void GainPoint(int newAmount) {
            this.currentPoints = newAmount;
            animator.SetTrigger("GainPoint");
            if (this.currentPoints >= this.requiredPoints) {
                SetState(EWinCountRewardStates.Collectable, false);
            }
        }

        public void CollectReward() {
            // The Collect trigger is set before Cooldown, which also starts the timer.
            animator.SetTrigger("Collect");
            SetState(EWinCountRewardStates.Cooldown, false);
        }

        private void OnGainPoint() {
            // Stopping the previous coroutine keeps two animations from writing FillPercent at the
            // same time.
            if (runningPointAnimation != null) {
                StopCoroutine(runningPointAnimation);
            }

            runningPointAnimation = StartCoroutine(AnimatePointReward());
        }

        private IEnumerator AnimatePointReward() {
            UpdateProgressTxt();

            // The duration follows the length of layer 0's current animator state at the moment
            // the coroutine starts.
            float animationLength = animator.GetCurrentAnimatorStateInfo(0).length;
            float time = 0;
            // Animates from one point below the current count up to it, clamped to 0..1. For
            // example, 2 of 5 points moves the fill from 0.2 to 0.4, that is FillPercent 20 to 40.
            float oldProgress = Mathf.Max((float)(currentPoints - 1) / requiredPoints, 0);
            float newProgress = Mathf.Min((float)currentPoints / requiredPoints, 1);
            while(time <= animationLength) {
                float progress = Mathf.Lerp(oldProgress, newProgress, time / animationLength);
                victoryCountCircle.FillPercent = Mathf.RoundToInt(progress * 100);
                yield return null;
                time += Time.deltaTime;
            }
            // Deltatime steps rarely land exactly on the end, so the fill is snapped to the exact
            // target after the loop.
            victoryCountCircle.FillPercent = Mathf.RoundToInt(newProgress * 100);
        }
        #endregion

        #region UI UPDATER

        public void SetRequiredPointCount(int requiredPoints) { 
            this.requiredPoints = requiredPoints;
            UpdateProgressTxt();
        }

        /// <summary>
        /// Sets the fill at once, with no animation. Unlike the coroutine this fraction is not
        /// clamped, so 6 of 5 points gives a FillPercent of 120.
        /// </summary>
        public void SetCurrentPoints(int currentPoints) {
            this.currentPoints = currentPoints;
            UpdateProgressTxt();
            victoryCountCircle.FillPercent = Mathf.RoundToInt((float)currentPoints / requiredPoints * 100);
        }
        public void SetCooldown(int remainingSeconds) {
            // Writes into the timer's observable, then refreshes the text directly.
            cooldownTimer.TimeLeft.Value = remainingSeconds;
            UpdateCooldown();
        }

        private void UpdateCooldown() {
            cooldownTxt.SetText(cooldownTimer.LocalizedTime);
        }

        private void UpdateProgressTxt() {
            victoryCountText.SetText(new LocalizedText("label_progress_winCountReward", currentPoints, requiredPoints));
        }

        #endregion

        #region UI-INTERACTIONS

        /// <summary>
        /// Bound to the collect button in InitializeWidget and needs SetController first. When the
        /// controller refuses collection, each click toggles the info popup: a visible popup is
        /// hidden, otherwise it is shown with animation.
        /// </summary>
        public void UserActionCollectReward() {
            LOGGER.LogInfo("UserActionCollectReward Clicked");

            if (this.controller.IsRewardCollectable()) {
                controller.OnCollectReward();
            }
            else if(infoVisualizer.IsVisible) {
                infoVisualizer.Hide(false);
            }
            else {
                infoVisualizer.HideAndAnimateShow();
            }
        }

        #endregion

        protected override void InitializeWidget() {
            base.InitializeWidget();
            this.cooldownTimer = new CooldownTimer();
            // The cooldown subscription is added only when the new timer has no TimeLeft
            // observable of its own.
            if (this.cooldownTimer.TimeLeft == null) {
                this.cooldownTimer.TimeLeft = new Observable.Observable<float>();
                this.cooldownTimer.TimeLeft.Subscribe(OnUpdateCooldown);
            }
            
            this.collectButton.onClick.AddListener(UserActionCollectReward);
            this.collectButton.gameObject.SetActive(true);

            //Disable the reward visualizer at start
            if(infoVisualizer == null) {
                LOGGER.LogWarning("infoVisualizer is null!");
            }
            else {
                infoVisualizer.Hide(true);
            }

            //This cannot be done in the animation, because setting time scale to 0,... there does not work.
            this.animator.AddEventListener(UnityUtilities.Animation.AnimationEvents.Helpers.EAnimatorStateEventTypes.StateEntered, "GainPoint", this.OnGainPoint);
        }

        protected override void DestroyWidget() {
            base.DestroyWidget();
            ClearTimer();
        }

        private void ClearTimer() {
            cooldownTimer.Stop();
        }
    }
}
