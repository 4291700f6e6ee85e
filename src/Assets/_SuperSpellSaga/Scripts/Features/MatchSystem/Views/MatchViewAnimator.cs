/*
 * Toggles the Animator's IsVisible flag with the match lifecycle: true when the match starts and
 * false when it finishes. Awake caches the Animator, which RequireComponent guarantees is present.
 * Start subscribes to both signals, so the handlers depend on Awake having run first. OnDestroy
 * unsubscribes from both.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Views
{
    [RequireComponent(typeof(Animator))]
    public class MatchViewAnimator : MonoBehaviour
    {
        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void Start()
        {
            var matchStartSignal = GlobalContext.GetSignal<MatchStartedSignal>();
            matchStartSignal.AddListenerOnce(OnMatchStarted);

            var matchFinishedSignal = GlobalContext.GetSignal<MatchFinishedSignal>();
            matchFinishedSignal.AddListenerOnce(OnMatchFinished);
        }

        private void OnMatchStarted()
        {
            animator.SetBool("IsVisible", true);
        }

        private void OnMatchFinished(MatchResultVO matchResultVo)
        {
            animator.SetBool("IsVisible", false);
        }

        private void OnDestroy()
        {
            // Both listeners are removed whether or not their signals have fired, so no handler
            // stays attached to the destroyed component.
            var matchFinishedSignal = GlobalContext.GetSignal<MatchFinishedSignal>();
            matchFinishedSignal.RemoveListener(OnMatchFinished);

            var matchStartSignal = GlobalContext.GetSignal<MatchStartedSignal>();
            matchStartSignal.RemoveListener(OnMatchStarted);
        }
    }
}
