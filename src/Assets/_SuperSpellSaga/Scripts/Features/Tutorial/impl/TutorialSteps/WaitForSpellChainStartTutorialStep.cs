/*
 * Waits until the given player starts a spell chain. A start is a select action that leaves that
 * player's chain at length 1. Execute subscribes to chain updates, polls each frame, and
 * unsubscribes once the handler clears the running flag.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class WaitForSpellChainStartTutorialStep : ITutorialStep
    {
        private readonly SuperSpellPlayer castingPlayer;
        private bool running;

        public WaitForSpellChainStartTutorialStep(SuperSpellPlayer castingPlayer)
        {
            this.castingPlayer = castingPlayer;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            running = true;
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);

            while (running)
            {
                yield return null;
            }

            GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
        }

        private void OnSpellChainUpdated(ISpellChain spellChain, EActionTypes actionType)
        {
            // All three must hold. Selecting a second tile gives length 2 and is ignored. A
            // deselect back to length 1, or a chain owned by another player, does not end the step
            // either.
            if (actionType == EActionTypes.Select && spellChain.Owner == castingPlayer &&
                spellChain.ChainLength == 1)
            {
                running = false;
            }
        }
    }
}
