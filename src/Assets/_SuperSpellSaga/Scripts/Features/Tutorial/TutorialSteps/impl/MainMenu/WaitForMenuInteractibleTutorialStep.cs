/*
 * Tutorial step that waits one frame at a time in two phases. First it waits until a
 * DialogController service is available, then until the foreground dialog is of type T and
 * interactable.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu
{
    public class WaitForMenuInteractibleTutorialStep<T> : ITutorialStep where T : ADialog
    {
        public IEnumerator Execute(ITutorialController controller)
        {
            DialogController dialogController = null;
            // The service may not be registered yet, so it is fetched again each frame until it is
            // non-null, then reused for the second loop.
            while (dialogController == null)
            {
                dialogController = GlobalContext.GetService<DialogController>();
                if (dialogController == null)
                {
                    yield return null;
                }
            }

            bool isMenuInteractible = false;
            while (!isMenuInteractible)
            {
                // The as cast gives null when the foreground dialog is of another type, which
                // keeps the step waiting.
                var mainDialog = dialogController.GetForegroundDialog() as T;
                if (mainDialog != null && mainDialog.IsInteractable())
                {
                    isMenuInteractible = true;
                }
                else
                {
                    yield return null;
                }
            }
        }
    }
}
