/*
 * Defines the tutorial that guides the player from the map to the hero tab, then into a hero's
 * spell tree, a spell's details, and an upgrade. Guided steps advance on predicates that query the
 * DialogController for the main, spell-tree and spell-details dialogs. The main dialog stays
 * unscrollable from the start until the upgrade step, and the spell tree is frozen while a spell
 * is chosen. IsReadyToStart offers the tutorial only when the active character has a spell that
 * can be upgraded now.
 */
using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu
{
    [CreateAssetMenu(fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/03 UpgradeSpell", order = 1)]
    public class MainMenuTutorialUpgradeSpell : AMainMenuTutorialSequenceDefinition
    {
        [SerializeField]
        TutorialUIPanelScript uiPanel;

        [SerializeField]
        DialogueTutorialStep openingDialogue;

        [SerializeField]
        DialogueTutorialStep closingDialogue;

        [SerializeField]
        TutorialUiContextPanelScript openCharacterContext;

        [SerializeField]
        TutorialUiContextPanelScript selectHeroContext;

        [SerializeField]
        TutorialUiContextPanelScript openSpellTreeContext;

        [SerializeField]
        TutorialUiContextPanelScript selectSpellContext;

        [SerializeField]
        TutorialUiContextPanelScript openSpellWindowContext;

        [SerializeField]
        TutorialUiContextPanelScript upgradeSpellContext;

        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller)
        {
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map, false);

            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetScrollable(false); });

            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map);

            yield return openingDialogue;

            // Applied to the open-character and upgrade hints. SetInputDelay returns the step, so
            // the chained call can be yielded.
            float shortInputDelay = 0.1f;

            //Open Character Menu
            yield return new GuidedUiTutorialStep(uiPanel, null, null, openCharacterContext).SetInputDelay(shortInputDelay);

            // Scrolling is switched on only around ShowTab and off again right away. The tab
            // change happens with scrolling enabled, while the following hints still see a locked
            // main dialog.
            yield return CustomTutorialStep.Create(() =>
            {
                var dialog = GetMainDialog();
                dialog.SetScrollable(true);
                dialog.ShowTab(EMainDialogTabs.HeroSelection);
                dialog.SetScrollable(false);
            });

            //Step 1
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_upgradespell_hint1_title", "tutorial_upgradespell_hint1_text", selectHeroContext, null, IsCharacterSelected);

            //Step 2
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_upgradespell_hint2_title", "tutorial_upgradespell_hint2_text", openSpellTreeContext, null, IsSpellDialogOpen);

            //Step 3
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_upgradespell_hint3_title", "tutorial_upgradespell_hint3_text", selectSpellContext, null, IsSpellSelected, () =>
            {
                // Turns off spell auto-close and tree scrolling for the spell-selection hint. The
                // callback on the next step turns both back on in reverse order, so the two must
                // stay paired.
                GetSpellTreeDialog().SetSelecteSpellAutoCloseEnabled(false);
                SetSpellTreeScrollable(false);
            });

            //Step 4
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_upgradespell_hint4_title", "tutorial_upgradespell_hint4_text", openSpellWindowContext, null, IsSpellDetailsDialogueOpen, null, 
                () =>
            {
                // Undoes the settings from the previous step's callback. Without it, the spell
                // tree would stay unscrollable and auto-close would stay disabled after the
                // tutorial.
                SetSpellTreeScrollable(true);
                GetSpellTreeDialog().SetSelecteSpellAutoCloseEnabled(true);
            });

            //Step 5
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_upgradespell_hint5_title", "tutorial_upgradespell_hint5_text", upgradeSpellContext, null, IsSpellDetailsDialogueClosed).SetInputDelay(shortInputDelay);

            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetScrollable(true); });

            // Completion is reported once the spell-details dialog has left the foreground. The
            // closing dialogue waits until the spell tree accepts input.
            yield return new NotifyFinishedTutorialStep();

            yield return new WaitForMenuInteractibleTutorialStep<SpellTreeDialog>();

            yield return closingDialogue;
        }

        void SetSpellTreeScrollable(bool isScrollable)
        {
           GetSpellTreeDialog().SetScrollable(isScrollable);
        }

        bool IsSpellDetailsDialogueOpen()
        {
            var dialog = GlobalContext.GetService<DialogController>().GetForegroundDialog() as SpellDetailsDialog;

            return dialog != null;
        }

        /// <summary>
        /// Also true when some other dialog is in front, because the as-cast then gives null.
        /// </summary>
        bool IsSpellDetailsDialogueClosed()
        {
            var dialog = GlobalContext.GetService<DialogController>().GetForegroundDialog() as SpellDetailsDialog;

            return dialog == null;
        }

        /// <summary>
        /// Needs both a spell-tree dialog from GetDialog and an active spell in it. A null dialog
        /// short-circuits to false.
        /// </summary>
        bool IsSpellSelected()
        {
            SpellTreeDialog dialog = GetSpellTreeDialog ();
            return dialog != null && dialog.IsSpellActive;
        }

		static MainDialog GetMainDialog ()
		{
			return GlobalContext.GetService<DialogController> ().GetDialog<MainDialog> (false);
		}

		static SpellTreeDialog GetSpellTreeDialog ()
		{
			return GlobalContext.GetService<DialogController> ().GetDialog<SpellTreeDialog> (false);
		}

        /// <summary>
        /// Has a side effect: if neither the hero tab nor the Map tab is open, it switches the main
        /// dialog to Map before returning false.
        /// </summary>
        bool IsCharacterTabSelected()
        {
            if (GetMainDialog().IsTabOpened(EMainDialogTabs.HeroSelection))
                return true;
            
            if (!GetMainDialog().IsTabOpened(EMainDialogTabs.Map))
            {
                GetMainDialog().ShowTab(EMainDialogTabs.Map);
            }

            return false;
        }

        bool IsCharacterSelected()
        {
            MainDialog dialog = GetMainDialog();

            return dialog != null && dialog.IsAnyHeroSelected();
        }

        /// <summary>
        /// Counts as open whenever GetDialog returns a non-null SpellTreeDialog.
        /// </summary>
        bool IsSpellDialogOpen()
        {
            var dialog = GetSpellTreeDialog();

            return dialog != null;
        }

        /// <summary>
        /// With no active character the result is false. Otherwise the first spell with enough
        /// spell points, and an upgrade cost the player's soft currency covers, makes it true. For
        /// example, a cost of 80 with 100 held qualifies, and 120 does not.
        /// </summary>
        public override bool IsReadyToStart()
        {
            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            Character character = playerProfile.ActiveCharacter;
            if (character != null)
            {
                var freeSpell = character.SpellTree.SpellList.FirstOrDefault(spell => spell.HasEnoughSpellPointsForUpgrade() && playerProfile.SoftCurrency >= spell.GetUpgradeCost().SoftCurrency);
                return freeSpell != null;
            }

            return false;
        }
    }
}
