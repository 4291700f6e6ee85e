/*
 * Tutorial step that turns automatic wave spawning on or off through SetWaveAutoSpawningSignal and
 * completes in the same frame. The setting stays in place after the step ends.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class SetAutoWaveSpawningTutorialStep : ITutorialStep
    {
        private readonly bool autoSpawn;

        public SetAutoWaveSpawningTutorialStep(bool autoSpawn)
        {
            this.autoSpawn = autoSpawn;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            GlobalContext.GetSignal<SetWaveAutoSpawningSignal>().Dispatch(autoSpawn);
            yield break;
        }
    }
}
