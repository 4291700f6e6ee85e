/*
 * Debug helper that opens the hero level-up dialog without real progression, triggered either when
 * the T key is released (checked every frame) or from the component's context menu. It picks a
 * random character from the profile, forces its level and passes it to the dialog through a new
 * context.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroLevelUp
{
    public class HeroLevelUpDebugger : MonoBehaviour
    {
        #region MonoBehaviour-Methods

        private void Update()
        {
            if (Input.GetKeyUp(KeyCode.T))
            {
                DebugIt();
            }
        }


        [ContextMenu("Debug it")]
        public void DebugIt()
        {
            List<Character> players = GlobalContext.GetModel<IGameState>().Profile.Characters;
            // The integer overload of Random.Range excludes its upper bound, so every index is
            // valid; the profile needs at least one character, or the list index throws.
            Character randomPlayer = players[Random.Range(0, players.Count)];
            // The dialog treats Level as the new level and shows Level - 1 as the old one, so this
            // displays a rise from 2 to 3.
            randomPlayer.Level = 3;

            HeroLevelUpDialogContext context = new HeroLevelUpDialogContext();
            context.Character = randomPlayer;

            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<HeroLevelUpDialog>(context);
        }

        #endregion
    }
}
