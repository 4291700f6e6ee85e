/*
 * Builds a throwaway tutorial on a new GameObject and starts it. It logs a message, waits for the
 * next card wave, and instantiates somePrefab. It then registers a delay step with 5, destroys
 * what was instantiated, and logs again.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    public class TutorialTester : MonoBehaviour
    {
        public GameObject somePrefab;

        public void StartTestTutorial()
        {
            var controller = new GameObject("TutorialController").AddComponent<TutorialController>();
            controller.RegisterStep(new LogTutorialStep("Hello World from the new Tutorial! :D"));
            controller.RegisterStep(new WaitForNextWaveTutorialStep());
            // The step instance is kept in a local so the destroy step below can be given the same
            // object.
            var gameObjectTutorialStep = new InstantiateGameObjectTutorialStep(somePrefab, null);
            controller.RegisterStep(gameObjectTutorialStep);
            controller.RegisterStep(new DelayTutorialStep(5));
            // The destroy step gets the instantiate step itself, not the prefab.
            controller.RegisterStep(new DestroyGameObjectTutorialStep(gameObjectTutorialStep));
            controller.RegisterStep(new LogTutorialStep("Tutorial already finished :("));
            // StartTutorial is called only after every step has been registered.
            controller.StartTutorial();
        }
    }
}
