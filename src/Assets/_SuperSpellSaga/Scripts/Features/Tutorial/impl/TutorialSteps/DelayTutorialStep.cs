/*
 * Step that finishes after the number of seconds given to its constructor. It waits with
 * WaitForSeconds, so the delay is in scaled game time.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class DelayTutorialStep : ITutorialStep
    {
        private readonly float delay;

        public DelayTutorialStep( float delay )
        {
            this.delay = delay;
        }

        public IEnumerator Execute( ITutorialController controller )
        {
            yield return new WaitForSeconds( delay );
        }
    }
}
