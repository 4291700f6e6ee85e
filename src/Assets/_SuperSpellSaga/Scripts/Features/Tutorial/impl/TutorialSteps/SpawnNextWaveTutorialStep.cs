/*
 * Dispatches the spawn-next-wave signal and ends in the same frame. It does not wait for the wave
 * to appear.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class SpawnNextWaveTutorialStep : ITutorialStep
    {
        public IEnumerator Execute(ITutorialController controller)
        {
            GlobalContext.GetSignal<SpawnNextWaveSignal>().Dispatch();
            yield break;
        }
    }
}
