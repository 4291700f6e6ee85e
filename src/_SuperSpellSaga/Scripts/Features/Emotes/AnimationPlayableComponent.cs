/*
 * Plays by enabling the assigned Animator and finishes when the animation event listener's signal
 * fires, which disables the Animator again.
 */
using UnityEngine;

namespace _SuperSpellSaga.Scripts.Features.Emotes
{
    public class AnimationPlayableComponent : PlayableComponent
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private UnityUtilities.Animation.AnimationEvents.Handlers.AnimationStateEventListener animatorEventListener;

        private void Awake()
        {
            animatorEventListener.EventSignal.AddListener(OnFinalAnimationFinished);
        }

        protected override void StartPlay()
        {
            animator.enabled = true;
        }

        protected override void Finish()
        {
            // Base Finish runs first, so IsPlaying clears and the finish listeners run before the
            // Animator is disabled.
            base.Finish();
            animator.enabled = false;
        }

        private void OnFinalAnimationFinished()
        {
            Finish();
        }
    }
}
