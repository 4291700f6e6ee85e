/*
 * Tutorial step that pauses or resumes bots through PauseBotsSignal and completes in the same
 * frame. The state stays in place until a later step changes it.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class SetBotPauseTutorialStep : ITutorialStep
    {
        private readonly bool isPaused;

        public SetBotPauseTutorialStep(bool isPaused)
        {
            this.isPaused = isPaused;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            GlobalContext.GetSignal<PauseBotsSignal>().Dispatch(isPaused);
            yield break;
        }
    }
}
