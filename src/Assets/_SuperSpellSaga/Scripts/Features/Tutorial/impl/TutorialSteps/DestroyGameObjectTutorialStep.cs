/*
 * Step that destroys the object created by a paired InstantiateGameObjectTutorialStep. It reads
 * Instance when the step runs rather than when it is built, and finishes in the same frame.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class DestroyGameObjectTutorialStep : ITutorialStep
    {
        private readonly InstantiateGameObjectTutorialStep instantiator;

        public DestroyGameObjectTutorialStep( InstantiateGameObjectTutorialStep instantiator )
        {
            this.instantiator = instantiator;
        }

        public IEnumerator Execute( ITutorialController controller )
        {
            // Skips the call when nothing was created or the object is already destroyed.
            if ( instantiator.Instance != null )
            {
                Object.Destroy( instantiator.Instance );
            }
            
            yield break;
        }
    }
}
