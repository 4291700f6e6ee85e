/*
 * Defines a main-menu tutorial that plays one dialogue for a hero above level 1 who has no keys.
 * It waits for the Map tab, signals that it has finished, and then plays the opening dialogue.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using GameUtilities.Communication.Registries.impl;
using GroupedTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.GroupedTutorialStep;
using WaitForMainDialogTabTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.MainMenu.WaitForMainDialogTabTutorialStep;
using NotifyFinishedTutorialStep = Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match.NotifyFinishedTutorialStep;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu {
    [CreateAssetMenu(fileName = "Tutorial_", menuName = "SuperSpellSaga/Tutorial/Menu/06 NoKeys", order = 1)]
    public class MainMenuTutorialNoKeys : AMainMenuTutorialSequenceDefinition {
        [SerializeField] private DialogueTutorialStep openingDialogue;

        #region AMainMenuTutorialSequenceDefinition

        /// <summary>
        /// The finished notification is yielded before the dialogue, so the dialogue still plays
        /// after the sequence has reported finishing.
        /// </summary>
        public override IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller) {
            yield return new WaitForMainDialogTabTutorialStep(EMainDialogTabs.Map, true);
            yield return new NotifyFinishedTutorialStep();

            yield return openingDialogue;
        }

        /// <summary>
        /// All three conditions must hold: an active character, level above 1, and Keys exactly 0.
        /// For example, level 3 with 0 keys gives true, while level 3 with 2 keys or level 1 with 0
        /// keys gives false.
        /// </summary>
        public override bool IsReadyToStart() {
            var profile = GlobalContext.GetModel<IGameState>().Profile;
            var activeCharacter = profile.ActiveCharacter;
            if (activeCharacter != null && activeCharacter.Level > 1 && activeCharacter.Keys == 0) {
                return true;
            }
            return false;
        }

        #endregion
    }
}
