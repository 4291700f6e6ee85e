/*
 * Defines a main-menu tutorial sequence, as a ScriptableObject asset, that guides the player from
 * the map tab to hero selection, into the spell tree dialog and through assigning a spell.
 * GetTutorialSteps yields its steps in a fixed order for the controller to run. Private predicates
 * read the foreground dialog from DialogController and the active character from the game state.
 * The two coroutines yield null between checks until such a predicate turns true. Scrolling on the
 * main and spell tree dialogs is switched off around guided steps and back on afterwards, and
 * IsReadyToStart gates the sequence on the active hero's spell slots.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Services;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;
using CustomTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.CustomTutorialStep;
using DelayTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps.DelayTutorialStep;
using GroupedTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.GroupedTutorialStep;
using NotifyFinishedTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.NotifyFinishedTutorialStep;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu {
    /// <summary>
    /// Adds an asset menu entry so the sequence is created as an asset; the serialized fields below
    /// are set on that asset.
    /// </summary>
    [CreateAssetMenu(fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/05 Deckbuild", order = 1)]
    public class MainMenuTutorialDeckbuild : AMainMenuTutorialSequenceDefinition {
        /// <summary>
        /// The one panel that every guided step in this sequence is given.
        /// </summary>
        [SerializeField] private TutorialUIPanelScript uiPanel;
        [SerializeField] private DialogueTutorialStep openingDialogue;
        [SerializeField] private DialogueTutorialStep closingDialogue;

        /// <summary>
        /// Each context panel is passed to exactly one guided step as its fourth argument; the
        /// hint3 step gets none.
        /// </summary>
        [SerializeField] private TutorialUiContextPanelScript openCharacterContext;
        [SerializeField] private TutorialUiContextPanelScript selectHeroContext;
        [SerializeField] private TutorialUiContextPanelScript openSpellTreeContext;
        [SerializeField] private TutorialUiContextPanelScript assignmentContext;

        #region AMainMenuTutorialSequenceDefinition

        /// <summary>
        /// As an iterator, each step is built only when the controller asks for it, so the lambdas
        /// look up dialogs when they run, not when the sequence starts.
        /// </summary>
        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller) {
            // The two Map-tab waits differ only in their flag, and scrolling is locked between
            // them, so it is already off when the second wait ends and the opening dialogue plays.
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map, false);
            yield return CustomTutorialStep.Create(() => GetMainDialog().SetScrollable(false));
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map, true);

            yield return openingDialogue;

            // Passed to SetInputDelay on every guided step that has a context panel.
            const float shortInputDelay = 0.1f;

            // Has no title or text keys and no completion predicate.
            yield return new GuidedUiTutorialStep(uiPanel, null, null, openCharacterContext).SetInputDelay(shortInputDelay);
            // Scrolling is unlocked only around ShowTab and locked again right after, so the
            // switch to HeroSelection runs with scrolling enabled but the player cannot swipe away
            // afterwards.
            yield return CustomTutorialStep.Create(() => {
                               GetMainDialog().SetScrollable(true);
                               GetMainDialog().ShowTab(EMainDialogTabs.HeroSelection);
                               GetMainDialog().SetScrollable(false);
                           });
            // Ends once IsCharacterSelected reports a hero selected on the main dialog.
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_deckbuild_hint1_title", "tutorial_deckbuild_hint1_text", selectHeroContext, null, IsCharacterSelected).SetInputDelay(shortInputDelay);
            // Ends once a SpellTreeDialog is the foreground dialog.
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_deckbuild_hint2_title", "tutorial_deckbuild_hint2_text", openSpellTreeContext, null, IsSpellDialogOpen).SetInputDelay(shortInputDelay);
            // The spell tree is now in front, so main-dialog scrolling is restored before the next
            // hint.
            yield return CustomTutorialStep.Create(() => GetMainDialog().SetScrollable(true));
            // HasLeftSpellTreeDialog ends this step either when the player enters assignment mode
            // or leaves the spell tree.
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_deckbuild_hint3_title", "tutorial_deckbuild_hint3_text", null, null, HasLeftSpellTreeDialog);

            // Both exits of the previous step lead here; if the player closed the spell tree, the
            // sequence waits until they return and enter assignment mode.
            yield return new GroupedTutorialStep(WaitForAssignmentMode());
            // Locks the spell tree for the assignment hint and unlocks it two steps later.
            yield return CustomTutorialStep.Create(() => GetSpellTreeDialog().SetScrollable(false));
            // Ends on customizing the hero or on leaving assignment mode, whichever comes first.
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_deckbuild_hint4_title", "tutorial_deckbuild_hint4_text", assignmentContext, null, HasCustomizedOrLeftAssignmentMode).SetInputDelay(shortInputDelay);
            yield return CustomTutorialStep.Create(() => GetSpellTreeDialog().SetScrollable(true));
            // After leaving assignment mode without customizing, the sequence still waits here
            // until a higher-level slot is activated.
            yield return new GroupedTutorialStep(WaitForActiveHeroCustomized());
            // Finishing is signalled before the delay and closing dialogue.
            yield return new NotifyFinishedTutorialStep();

            yield return new DelayTutorialStep(1f);

            yield return closingDialogue;
        }

        /// <summary>
        /// Returns true when the foreground dialog is not a SpellTreeDialog, including when there
        /// is none, or when the spell tree is in assignment mode.
        /// </summary>
        private bool HasLeftSpellTreeDialog() {
            SpellTreeDialog spellDialog = GlobalContext.GetService<DialogController>()
                                                       .GetForegroundDialog() as SpellTreeDialog;

            return spellDialog == null || IsInAssignmentMode();
        }

        /// <summary>
        /// Looked up on each call, so the lambdas that lock and unlock scrolling get whatever main
        /// dialog is registered when they run.
        /// </summary>
        private static MainDialog GetMainDialog() {
            return GlobalContext.GetService<DialogController>()
                                .GetDialog<MainDialog>(false);
        }

        /// <summary>
        /// Checks only after the first yield, so it always gives up at least one resumption even if
        /// the hero is already customized.
        /// </summary>
        private IEnumerator WaitForActiveHeroCustomized() {
            bool isActiveHeroCustomized = false;

            do {
                yield return null;

                isActiveHeroCustomized = IsActiveHeroCustomized();
            } while (isActiveHeroCustomized == false);

            yield break;
        }

        /// <summary>
        /// True while the hero is customized or once the spell tree is no longer in assignment
        /// mode.
        /// </summary>
        private static bool HasCustomizedOrLeftAssignmentMode() {
            return IsActiveHeroCustomized() || !IsInAssignmentMode();
        }

        /// <summary>
        /// Only slots whose RequiredHeroLevel is above 1 count; an activated level-1 slot does not.
        /// For example, one activated slot needing level 2 makes this true. The loop does not stop
        /// early and scans every spell.
        /// </summary>
        private static bool IsActiveHeroCustomized() {
            bool hasCustomizedHero = false;
            var activeHero = GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter;

            foreach (SpellVO spell in activeHero.SpellTree.SpellList) {
                if (spell.SpellSlotDefinition.RequiredHeroLevel > 1 && spell.IsActivated == true) {
                    hasCustomizedHero = true;
                }
            }

            return hasCustomizedHero;
        }

        /// <summary>
        /// Same polling pattern as WaitForActiveHeroCustomized: the first check comes after one
        /// yield.
        /// </summary>
        private IEnumerator WaitForAssignmentMode() {
            bool isInAssignmentMode;
            do {
                yield return null;

                isInAssignmentMode = IsInAssignmentMode();
            } while (isInAssignmentMode == false);
        }

        /// <summary>
        /// False when the foreground dialog is not a SpellTreeDialog, so an open but covered spell
        /// tree does not count.
        /// </summary>
        private static bool IsInAssignmentMode() {
            var spellDialog = GlobalContext.GetService<DialogController>()
                                           .GetForegroundDialog() as SpellTreeDialog;
            bool isInAssignmentMode = spellDialog != null && spellDialog.IsInAssignmentMode;

            return isInAssignmentMode;
        }

        private bool IsCharacterTabSelected() {
            return GlobalContext.GetService<TutorialService>()
                                .IsHeroSelectionOpened();
        }

        /// <summary>
        /// Null-checks the main dialog, unlike the scroll lambdas.
        /// </summary>
        private bool IsCharacterSelected() {
            var mainDialog = GetMainDialog();
            return mainDialog != null && mainDialog.IsAnyHeroSelected();
        }

        private static SpellTreeDialog GetSpellTreeDialog() {
            return GlobalContext.GetService<DialogController>()
                                .GetDialog<SpellTreeDialog>(false);
        }

        /// <summary>
        /// Tests only the foreground dialog, so a spell tree hidden behind another dialog reads as
        /// not open.
        /// </summary>
        private bool IsSpellDialogOpen() {
            var dialog = GlobalContext.GetService<DialogController>()
                                .GetForegroundDialog() as SpellTreeDialog;

            return dialog != null;
        }

        /// <summary>
        /// False when there is no active character. True at the first slot that is unlocked and
        /// needs hero level above 1; this tests IsLocked, while IsActiveHeroCustomized tests
        /// IsActivated.
        /// </summary>
        public override bool IsReadyToStart() {
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            if (profile.ActiveCharacter != null) {
                foreach (var spell in profile.ActiveCharacter.SpellTree.SpellList) {
                    if (spell.IsLocked() == false && spell.SpellSlotDefinition.RequiredHeroLevel > 1) {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
