/*
 * Wraps any callback as a tutorial step that runs it synchronously and finishes in the same frame.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match
{
    public class CustomTutorialStep : ITutorialStep
    {
        public UnityEvent OnExecuteStep = new UnityEvent();

        public IEnumerator Execute(ITutorialController controller)
        {
            OnExecuteStep.Invoke();

            yield break;
        }

        /// <summary>
        /// Factory that registers one listener. More listeners can still be added to OnExecuteStep
        /// before the step executes.
        /// </summary>
        public static CustomTutorialStep Create(UnityAction action)
        {
            var step = new CustomTutorialStep();
            step.OnExecuteStep.AddListener(action);
            return step;
        }
    }
}
