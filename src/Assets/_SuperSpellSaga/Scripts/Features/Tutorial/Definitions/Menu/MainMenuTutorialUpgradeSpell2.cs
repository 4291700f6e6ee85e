/*
 * A shorter variant of the spell-upgrade tutorial. It shows one full-screen hint on the Map tab,
 * reports completion, then points at the character button and switches to the hero tab. Scrolling
 * is locked at the start and left enabled after the tab switch. The start condition matches the
 * first spell-upgrade tutorial: an affordable spell upgrade on the active character.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu
{
    [CreateAssetMenu (fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/03a UpgradeSpell2", order = 1)]
    public class MainMenuTutorialUpgradeSpell2 : AMainMenuTutorialSequenceDefinition
    {
        [SerializeField]
        TutorialUIPanelScript uiPanel;

        [SerializeField]
        TutorialUiContextPanelScript fullscreenContext;

        [SerializeField]
        TutorialUiContextPanelScript openCharacterContext;

        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller)
        {
            // The scroll lock sits between the two Map-tab waits, so the map is already locked
            // when the full-screen hint appears.
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map, false);

            yield return CustomTutorialStep.Create(() => { GetMainDialog().SetScrollable(false); });

            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map);

            //Step 1
            yield return new GuidedUiTutorialStep(uiPanel, "tutorial_upgradespell2_hint1_title", "tutorial_upgradespell2_hint1_text", fullscreenContext);

            // Comes before the character-button hint, so the hint and the tab switch still follow
            // the notification.
            yield return new NotifyFinishedTutorialStep();

            float shortInputDelay = 0.1f;

            //Open Character Menu
            yield return new GuidedUiTutorialStep(uiPanel, null, null, openCharacterContext).SetInputDelay(shortInputDelay);

            // Unlike the longer spell-upgrade tutorial, scrolling stays enabled after ShowTab.
            yield return CustomTutorialStep.Create(() =>
            {
                var dialog = GetMainDialog();
                dialog.SetScrollable(true);
                dialog.ShowTab(EMainDialogTabs.HeroSelection);
            });
        }

        static MainDialog GetMainDialog()
		{
			return GlobalContext.GetService<DialogController> ().GetDialog<MainDialog> (false);
		}

        bool IsCharacterSelected()
        {
            MainDialog dialog = GetMainDialog();

            // A null main dialog short-circuits to false before IsAnyHeroSelected is called.
            return dialog != null && dialog.IsAnyHeroSelected();
        }

        /// <summary>
        /// True only if the active character exists and has a spell with enough spell points whose
        /// soft-currency cost is no more than the player holds.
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
