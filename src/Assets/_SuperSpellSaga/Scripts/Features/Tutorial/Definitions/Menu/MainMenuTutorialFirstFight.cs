/*
 * Defines the first main-menu tutorial sequence. Once the Map tab is active it locks main-dialog
 * scrolling, plays the welcome dialogue, and guides the player to the start-fight element until a
 * matchmaking or player profile dialog comes to the foreground. Scrolling is then restored and the
 * finished notification is the last step; IsReadyToStart sets no condition.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.PlayerProfile;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;
using GuidedUiTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.GuidedUiTutorialStep;
using CustomTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.CustomTutorialStep;
using NotifyFinishedTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.NotifyFinishedTutorialStep;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu {
    /// <summary>
    /// Creates this sequence as an asset whose serialized fields supply the panel, dialogue and
    /// context.
    /// </summary>
    [CreateAssetMenu(fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/01 FirstFight", order = 1)]
    public class MainMenuTutorialFirstFight : AMainMenuTutorialSequenceDefinition {
        [SerializeField] private TutorialUIPanelScript uiPanel;
        [SerializeField] private DialogueTutorialStep welcomeDialogue;

        [SerializeField] private TutorialUiContextPanelScript startFightUiContext;

        #region AMainMenuTutorialSequenceDefinition

        /// <summary>
        /// Steps are built lazily, so the scroll lambdas resolve the main dialog only when they
        /// execute.
        /// </summary>
        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller) {
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map, true);
            yield return CustomTutorialStep.Create(() => GetMainDialog().SetScrollable(false));

            yield return welcomeDialogue;

            // No title or text keys; the step ends through IsMatchmakingOpened, and its 0.25
            // second input delay is longer than the 0.1 used in the deckbuild sequence.
            yield return new GuidedUiTutorialStep(uiPanel, null, null, startFightUiContext, null, IsMatchmakingOpened).SetInputDelay(0.25f);
            yield return CustomTutorialStep.Create(() => GetMainDialog().SetScrollable(true));

            yield return new NotifyFinishedTutorialStep();
        }

        /// <summary>
        /// Casts the foreground dialog to both types; either one in front ends the guided step, so
        /// reaching the player profile dialog also counts.
        /// </summary>
        private bool IsMatchmakingOpened() {
            var dialog1 = GlobalContext.GetService<DialogController>()
                                      .GetForegroundDialog() as DefaultMatchmakingDialog;
            var dialog2 = GlobalContext.GetService<DialogController>()
                                      .GetForegroundDialog() as PlayerProfileDialog;
            return dialog1 != null || dialog2 != null;
        }

        /// <summary>
        /// Always ready: this sequence has no profile condition.
        /// </summary>
        public override bool IsReadyToStart() {
            return true;
        }

        #endregion

        /// <summary>
        /// Called once per scroll step, so each call returns the main dialog registered at that
        /// moment.
        /// </summary>
        private static MainDialog GetMainDialog() {
            return GlobalContext.GetService<DialogController>()
                                .GetDialog<MainDialog>(false);
        }
    }
}
