/*
 * Waits for the next card wave spawn signal that fires after Execute starts. It sets a flag,
 * subscribes once and polls each frame until OnWaveSpawned clears the flag. A wave that spawned
 * before Execute does not count.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class WaitForNextWaveTutorialStep : ITutorialStep
    {
        private bool waitingForWaveSpawn;

        public IEnumerator Execute(ITutorialController controller)
        {
            // Set before subscribing so a reused instance waits for a new wave.
            waitingForWaveSpawn = true;
            // A one-time listener, so no removal is needed after the wave arrives.
            GlobalContext.GetSignal<CardWaveSpawnedSignal>().AddListenerOnce(OnWaveSpawned);
            
            while (waitingForWaveSpawn)
            {
                yield return null;
            }
        }

        private void OnWaveSpawned()
        {
            waitingForWaveSpawn = false;
        }
    }
}
