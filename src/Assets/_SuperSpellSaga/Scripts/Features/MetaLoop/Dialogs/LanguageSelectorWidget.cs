/*
 * Fills a list container with one LanguageSelectionWidget per language returned by the
 * LocalizationService and gives each row its culture. The rows are built once, during widget
 * initialization, and this class keeps no reference to them.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using SmartLocalization;
using System;
using UnityEngine;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Dialogs
{
    public class LanguageSelectorWidget : AWidget
    {
        [SerializeField]
        private LanguageSelectionWidget languageSelectionWidgetPrefab;

        [SerializeField]
        private Transform listContainer;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            foreach (SmartCultureInfo availableLanguage in GameUtilities.Communication.Registries.impl.GlobalContext.GetService<LocalizationService>().GetAvailableLanguages())
            {
                // With worldPositionStays false, the row keeps the prefab's local layout relative
                // to the container instead of its world position.
                LanguageSelectionWidget languageSelectionWidget = UnityEngine.Object.Instantiate(languageSelectionWidgetPrefab, listContainer, worldPositionStays: false);
                languageSelectionWidget.SetLanguage(availableLanguage);
            }
        }
    }
}
