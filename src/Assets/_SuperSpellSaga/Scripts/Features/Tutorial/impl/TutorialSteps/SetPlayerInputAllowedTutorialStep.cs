/*
 * Tutorial step that allows or blocks player input through SetInputAllowedSignal and completes at
 * once. GuidedUiTutorialStep dispatches the same signal with true, so a later guided step enables
 * input again.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{

    public class SetPlayerInputAllowedTutorialStep : ITutorialStep
    {
        private readonly bool inputAllowed;

        public SetPlayerInputAllowedTutorialStep(bool inputAllowed)
        {
            this.inputAllowed = inputAllowed;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            GlobalContext.GetSignal<SetInputAllowedSignal>().Dispatch(inputAllowed);
            yield break;
        }
    }
}
