/*
 * Tutorial step that dispatches HideGridPathSignal once and finishes in the same frame, removing a
 * shown path such as the one GridArrowTutorialStep displays.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class HideGridArrowTutorialStep : ITutorialStep
    {
        public IEnumerator Execute(ITutorialController controller)
        {
            GlobalContext.GetSignal<HideGridPathSignal>().Dispatch();
            yield break;
        }
    }
}
