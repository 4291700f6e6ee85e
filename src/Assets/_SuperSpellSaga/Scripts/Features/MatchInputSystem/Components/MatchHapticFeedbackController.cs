/*
 * Plays a light haptic tap whenever the local player's spell chain is updated by anything except a
 * lock-in. It subscribes to the global spell-chain-updated signal in Start and unsubscribes in
 * OnDestroy, so the handler runs only while the component is alive.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Galbezo.HapticFeedback;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Components
{
    public class MatchHapticFeedbackController : MonoBehaviour
    {
        private void Start()
        {
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);
        }

        private void OnDestroy()
        {
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
        }

        private void OnSpellChainUpdated(ISpellChain chain, EActionTypes mode)
        {
            // Chains owned by other players, and lock-in updates, produce no vibration.
            if (chain.Owner.IsLocalPlayer == true && mode != EActionTypes.LockIn)
            {
                PlayImpact(ImpactFeedbackStyle.Light);
            }
        }

        private void PlayImpact(ImpactFeedbackStyle style)
        {
            HapticFeedbackPlugin.ImpactOccured(style);
        }
    }
}
