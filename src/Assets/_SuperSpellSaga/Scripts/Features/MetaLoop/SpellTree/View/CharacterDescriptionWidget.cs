/*
 * Shows a character's localized story. The additional-info block appears, with its text localized,
 * only when the definition supplies non-empty additional info; otherwise its container is hidden.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class CharacterDescriptionWidget : AWidget
    {
        [SerializeField]
        private TextMeshProUGUI storyTxt;

        [SerializeField]
        private TextMeshProUGUI additionalInfoTxt;

        [SerializeField]
        private GameObject additionalInfoContainer;
        
        public void SetCharacter(Character character)
        {
            var charDesc = character.CharacterDefinition.Details;

            storyTxt.text = GlobalContext.GetService<LocalizationService>().GetText(charDesc.Story);
            // The key is checked before localization, so a null or empty key hides the container
            // and leaves additionalInfoTxt holding whatever text it had before.
            if (String.IsNullOrEmpty(charDesc.AdditionalInfo))
            {
                additionalInfoContainer.SetActive(false);
            }
            else
            {
                additionalInfoContainer.SetActive(true);
                additionalInfoTxt.text = GlobalContext.GetService<LocalizationService>().GetText(charDesc.AdditionalInfo);
            }
        }
    }
}
