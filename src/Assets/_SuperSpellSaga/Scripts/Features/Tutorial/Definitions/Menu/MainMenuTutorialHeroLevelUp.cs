/*
 * Defines a short main-menu tutorial that plays one opening dialogue once the active hero is above
 * level 1. It waits half a second and until the main dialog is interactible, shows the dialogue,
 * then signals that it has finished.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu;
using GameUtilities.Communication.Registries.impl;
using DelayTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps.DelayTutorialStep;
using NotifyFinishedTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.NotifyFinishedTutorialStep;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu {
    [CreateAssetMenu(fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/04 Hero Leveup", order = 1)]
    public class MainMenuTutorialHeroLevelUp : AMainMenuTutorialSequenceDefinition {

        [SerializeField] private DialogueTutorialStep openingDialogue;

        #region AMainMenuTutorialSequenceDefinition

        /// <summary>
        /// The delay runs before the interactible wait, so there are always at least 0.5 seconds
        /// before the dialogue.
        /// </summary>
        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller) {
            yield return new DelayTutorialStep(0.5f);
            yield return new WaitForMenuInteractibleTutorialStep<MainDialog>();

            yield return openingDialogue;

            yield return new NotifyFinishedTutorialStep();
        }

        /// <summary>
        /// False with no active hero. A hero at level 2 or higher returns true; a hero at level 1
        /// returns false.
        /// </summary>
        public override bool IsReadyToStart() {
            Character activeHero = GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter;
            if (activeHero != null && activeHero.Level > 1) {
                return true;
            }

            return false;
        }

        #endregion
    }
}
