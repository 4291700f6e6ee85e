/*
 * Tutorial step that writes its text to the Unity console behind a fixed prefix and completes in
 * the same frame.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class LogTutorialStep : ITutorialStep
    {
        private readonly string logText;

        public LogTutorialStep(string logText)
        {
            this.logText = logText;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            Debug.Log("[Tutorial Log] " + logText);
            yield break;
        }
    }
}
