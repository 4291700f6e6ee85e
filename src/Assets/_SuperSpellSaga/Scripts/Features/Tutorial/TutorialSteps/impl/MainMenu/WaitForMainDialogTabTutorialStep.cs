/*
 * Tutorial step that completes once the foreground dialog is a MainDialog with the requested tab
 * open, checking once per frame.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu
{
    public class WaitForMainDialogTabTutorialStep : ITutorialStep
    {
        private readonly EMainDialogTabs tab;
        /// <summary>
        /// When true, an open tab only counts once the dialog also reports itself interactable.
        /// </summary>
        private readonly bool isInteractible;

        public WaitForMainDialogTabTutorialStep(EMainDialogTabs tab, bool isInteractible = true)
        {
            this.tab = tab;
            this.isInteractible = isInteractible;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            bool isOnMainTab = false;
            while (!isOnMainTab)
            {
                var mainDialog = GlobalContext.GetService<DialogController>().GetForegroundDialog() as MainDialog;
                if (mainDialog != null)
                {
                    // With isInteractible false the interactable check is skipped. A dialog that
                    // is not interactable leaves isOnMainTab false, so the loop waits another
                    // frame.
                    if (!isInteractible || mainDialog.IsInteractable())
                    {
                        isOnMainTab = mainDialog.IsTabOpened(tab);
                    }
                }
                // Yields only while unmatched, so a tab that is already open ends the step in the
                // same frame without any wait.
                if (!isOnMainTab)
                {
                    yield return null;
                }
            }
        }
    }
}
