/*
 * Drives one grid entry's Unity Animator by setting bool, trigger and integer parameters through
 * hashes computed once in static fields. The visualizers call methods such as SetSelected, Hide or
 * Destroy as the entry changes. Casting starts a coroutine that counts down a delay, but only on
 * unpaused frames, and then fires the lock-in trigger. Awake must run before EventDispatcher is
 * read, because Awake is what fills it.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using GameUtilities.Communication.Registries.impl;
using System.Collections;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers
{
    public class GridEntryAnimator : MonoBehaviour
    {
        [SerializeField] private Animator animator;

        /// <summary>
        /// Hashed state names are kept here so the string is hashed once, not on every use.
        /// </summary>
        public static class States
        {
            public static readonly int Spawn = Animator.StringToHash("SpawnComplete");
            public static readonly int Destroy = Animator.StringToHash("Destroy");
            public static readonly int Cast = Animator.StringToHash("Cast");
            public static readonly int Hidden = Animator.StringToHash("Hidden");
        }

        /// <summary>
        /// Hashed parameter names are passed to SetBool, SetTrigger and SetInteger, which saves
        /// hashing the string on each call.
        /// </summary>
        public static class Parameters
        {
            public static readonly int IsVisible = Animator.StringToHash("IsVisible");
            public static readonly int Hide = Animator.StringToHash("Hide");
            public static readonly int Destroy = Animator.StringToHash("Destroy");
            public static readonly int Select = Animator.StringToHash("Select");
            public static readonly int IsSelected = Animator.StringToHash("IsSelected");
            public static readonly int IsSpecialSelection = Animator.StringToHash("IsSpecialSelection");
            public static readonly int IsMoving = Animator.StringToHash("IsMoving");
            public static readonly int CandidateState = Animator.StringToHash("CandidateState");
            public static readonly int IsCasting = Animator.StringToHash("IsCasting");
            public static readonly int Reset = Animator.StringToHash("Reset");
            public static readonly int IsInvalid = Animator.StringToHash("IsInvalid");
            public static readonly int CastConfirmed = Animator.StringToHash("CastConfirmed");
            public static readonly int CastLockedIn = Animator.StringToHash("CastLockedIn");
        }

        public AnimatorEventDispatcher EventDispatcher { get; private set; }

        private void Awake()
        {
            // Fetches the AnimatorEventDispatcher from the animator's GameObject, so other code
            // can listen for its animation events.
            this.EventDispatcher = this.animator.RequireComponent<AnimatorEventDispatcher>();
        }

        public void Spawn()
        {
            animator.SetBool(Parameters.IsVisible, true);
        }

        public void Hide()
        {
            // Hide and Destroy each fire their own trigger and also clear IsVisible, so any
            // transition that tests IsVisible sees the entry as gone.
            animator.SetTrigger(Parameters.Hide);
            animator.SetBool(Parameters.IsVisible, false);
        }

        public void Destroy()
        {
            animator.SetTrigger(Parameters.Destroy);
            animator.SetBool(Parameters.IsVisible, false);
        }

        public void SetSelected(bool isSelected, bool isSpecialSelection = false)
        {
            this.animator.SetBool(Parameters.IsSelected, isSelected);
            // With the default argument, IsSpecialSelection falls back to false, and deselecting
            // clears it too. The Select trigger fires only on selection.
            this.animator.SetBool(Parameters.IsSpecialSelection, isSpecialSelection);
            
            if (isSelected)
            {
                this.animator.SetTrigger(Parameters.Select);
            }
        }

        public void SetIsMoving(bool isMoving)
        {
            animator.SetBool(Parameters.IsMoving, isMoving);
        }

        public void SetCandidateState(ECandidateStates candidateState)
        {
            // While the object is inactive in the hierarchy the value is dropped, not queued, so
            // the animator keeps its old candidate state.
            if (this.gameObject.activeInHierarchy)
            {
                animator.SetInteger(Parameters.CandidateState, (int) candidateState);
            }
        }

        public void StartCasting(float lockInDelay)
        {
            animator.SetBool(Parameters.IsCasting, true);
            // Stops any earlier countdown so that a restart cannot fire CastLockedIn twice. Note
            // that it stops every coroutine on this component.
            this.StopAllCoroutines();
            this.StartCoroutine(PerformCastLockIn(lockInDelay));
        }

        private IEnumerator PerformCastLockIn(float delay)
        {
            // If the delay is zero or less, the loop is skipped, and StartCoroutine fires
            // CastLockedIn before it returns.
            var remainingDuration = delay;
            while (remainingDuration > 0f)
            {
                // The pause model is read on each frame, so a pause that starts midway freezes the
                // countdown. For example, a 0.5 second delay at 60 fps takes about 30 unpaused
                // frames.
                var pauseModel = GlobalContext.GetModel<IMatchPauseModel>();
                if (!pauseModel.IsPaused)
                {
                    remainingDuration -= Time.deltaTime;
                }
                yield return null;
            }
            this.animator.SetTrigger(Parameters.CastLockedIn);
        }

        public void Cast()
        {
            // A zero delay makes CastLockedIn fire at once, in the same call as CastConfirmed.
            this.StartCasting(0);
            this.animator.SetTrigger(Parameters.CastConfirmed);
        }

        public void InterruptCasting()
        {
            this.StopAllCoroutines();
            animator.SetBool(Parameters.IsCasting, false);
        }

        public void TriggerInvalidInteraction()
        {
            InterruptCasting();
            this.animator.SetTrigger(Parameters.IsInvalid);
            animator.SetBool(Parameters.IsCasting, false);
        }

        public void Reset()
        {
            animator.SetTrigger(Parameters.Reset);
            // Advancing the animator by 10 seconds in one step lets the Reset transition finish at
            // once instead of playing out over later frames.
            animator.Update(10);
        }
    }
}
