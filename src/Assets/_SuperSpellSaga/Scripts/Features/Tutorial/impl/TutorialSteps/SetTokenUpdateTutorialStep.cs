/*
 * Tutorial step that enables or disables token updates through SetTokenUpdateEnabledSignal and
 * completes in the same frame.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{

    public class SetTokenUpdateTutorialStep : ITutorialStep
    {
        private readonly ObscuredBool updatedEnabled;

        public SetTokenUpdateTutorialStep(ObscuredBool updatedEnabled)
        {
            this.updatedEnabled = updatedEnabled;
        }
        
        public IEnumerator Execute(ITutorialController controller)
        {
            // GetType() tags the request with this step's type, which is the same value for every
            // instance of the step.
            GlobalContext.GetSignal<SetTokenUpdateEnabledSignal>().Dispatch(GetType(), updatedEnabled);
            yield break;
        }
    }
}
