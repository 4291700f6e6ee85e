/*
 * Shows the runes a locked character has gathered toward unlocking, as a progress bar and a
 * localized "have of needed" label.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using TMPro;
using UnityEngine;
using UnityUtilities.Extensions;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class CharacterRunesWidget : AWidget
    {
        [SerializeField]
        private TextMeshProUGUI runesTxt;
        [SerializeField]
        private ProgressBar runesProgressBar;

        public void SetCharacter(Character character)
        {
            // Unlocked characters are left untouched, so the bar and label keep whatever they last
            // showed.
            if (character.IsLocked() == false)
            {
                return;
            }
            // Float division gives the fill fraction: 3 runes of 10 needed gives 0.3.
            float progress = character.Runes.Value / (float)(int)character.CharacterDefinition.RunesToUnlock;
            runesProgressBar.SetProgress(progress);
            runesTxt.SetLocalizedText("label_runes_progress", character.Runes.Value, character.CharacterDefinition.RunesToUnlock);
        }
    }
}
