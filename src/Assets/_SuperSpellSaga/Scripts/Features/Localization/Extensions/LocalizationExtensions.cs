/*
 * Extension methods that set localized text on a LocalizedTextComponent or a TextMeshPro text.
 * Key-and-parameter calls are wrapped into a LocalizedText, and the TMP_Text calls go through the
 * LocalizedTextComponent on the same object.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using TMPro;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions
{
    public static class LocalizationExtensions
    {
        public static void SetKey(this LocalizedTextComponent textComponent, string locaKey, params object[] parameters)
        {
            textComponent.SetText(new LocalizedText(locaKey, parameters));
        }
        
        public static void SetLocalizedText(this TMP_Text textComponent, string locaKey, params object[] parameters)
        {
            textComponent.SetLocalizedText(new LocalizedText(locaKey, parameters));
        }

        public static void SetLocalizedText(this TMP_Text textComponent, ILocalizedText text)
        {
            // Both TMP_Text overloads end up here, so the text is always set through the
            // LocalizedTextComponent and never written to the TMP_Text directly.
            var localizationComponent = textComponent.RequireComponent<LocalizedTextComponent>();
            localizationComponent.SetText(text);
        }
    }
}
