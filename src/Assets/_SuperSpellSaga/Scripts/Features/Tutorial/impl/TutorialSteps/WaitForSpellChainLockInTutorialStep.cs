/*
 * Waits until the local player registers a lock-in action whose preview spell chain the match
 * input service judges valid. Execute listens to local player actions and polls each frame.
 * OnActionRegistered looks up the action owner's input state and takes the preview chain by the
 * action's chain id. It sets the flag from the validity check, so an invalid lock-in keeps the
 * step waiting.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class WaitForSpellChainLockInTutorialStep : ITutorialStep
    {
        private bool lockedIn;

        public IEnumerator Execute(ITutorialController controller)
        {
            lockedIn = false;

            GlobalContext.GetSignal<LocalPlayerActionRegisteredSignal>().AddListener(OnActionRegistered);

            while (!lockedIn)
            {
                yield return null;
            }

            // Removed only after a valid lock-in; invalid attempts keep the listener in place for
            // the next try.
            GlobalContext.GetSignal<LocalPlayerActionRegisteredSignal>().RemoveListener(OnActionRegistered);
        }

        private void OnActionRegistered(IAction action)
        {
	        // Every other action type is ignored.
	        if (action is LockInSelectionAction)
	        {
		        // The chain id is cast to int to pick which preview chain of that player to check.
		        var spellChain = GlobalContext.GetModel<Features.MatchSystem.Models.IMatchPlayerInputModel>()
			        .GetPlayerInputState(action.Owner)
			        .GetPreviewSpellChain((int) action.ActionChainId);

		        // The flag is assigned, not combined, so each lock-in sets it from its own
		        // validity.
		        lockedIn = GlobalContext.GetService<MatchInputService>()
			        .IsSpellChainValid(spellChain);
	        }
        }
    }
}
