/*
 * Tutorial step that requests a match pause tied to its anchor object and finishes in the same
 * frame.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class PauseMatchTutorialStep : ITutorialStep
    {
        /// <summary>
        /// Only passed through with the pause request. This step always requests pausing and never
        /// releases it.
        /// </summary>
        private readonly object pauseAnchor;

        public PauseMatchTutorialStep(object pauseAnchor)
        {
            this.pauseAnchor = pauseAnchor;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            GlobalContext.GetSignal<RequestMatchPauseSignal>().Dispatch(true, pauseAnchor);
            yield break;
        }
    }
}
