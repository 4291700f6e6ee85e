/*
 * A tutorial step that briefly shows a progress panel. Configure stores a title and a progress
 * value and returns the step so calls can be chained. Execute then clones the serialized panel,
 * attaches it to the controller's canvas, and fills it with the title and the progress out of
 * TUTORIAL_LEVELS. After three seconds it closes the panel.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match
{
    public class ShowTutorialProgressTutorialStep : MonoBehaviour, ITutorialStep
    {
        public const int TUTORIAL_LEVELS = 4;

        [SerializeField]
        private TutorialProgressUiPanel panel;

        private string title;
        private int progress;

        public ShowTutorialProgressTutorialStep Configure(string title, int progress)
        {
            this.title = title;
            this.progress = progress;

            return this;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            var panelGo = Instantiate(panel);
            controller.AttachToCanvas(panelGo.gameObject);

            panelGo.SetTitle(title);
            panelGo.SetProgress(progress, TUTORIAL_LEVELS);

            // The panel stays up for a fixed three seconds; no input ends it sooner.
            yield return new WaitForSeconds(3);

            panelGo.Close();

            // Close is called first and the object is destroyed only half a second later, so the
            // closed panel is not removed at once.
            yield return new WaitForSeconds(0.5f);
            
            Destroy(panelGo.gameObject);
        }
    }
}
