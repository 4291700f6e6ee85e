/*
 * Wraps SmartLocalization's LanguageManager. On construction it selects the device language, or
 * "en-US" when that language is not supported. Every GetText overload reads a value, runs it
 * through FormatText to apply custom tag replacements and string.Format parameters, and returns
 * the default value when the text is empty. The default is the key framed by pipes unless the
 * caller gives one.
 */
using System.Collections.Generic;
using System.Text;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Services.api;
using SmartLocalization;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Services
{
    public class LocalizationService : IService
    {
        private const string defaultLanguageCode = "en-US";
        private readonly string tagIdentifier;
        private readonly List<CustomTag> customTags;

        public LocalizationService(string tagIdentifier, List<CustomTag> customTags)
        {
            this.tagIdentifier = tagIdentifier;
            this.customTags = customTags;
            // Runs before SetupCurrentLanguage, so the language manager is set up to persist
            // across scene loads before a language is loaded into it.
            LanguageManager.SetDontDestroyOnLoad();
            SetupCurrentLanguage();
        }

        private void SetupCurrentLanguage()
        {
            // A device code the manager does not support falls back to defaultLanguageCode.
            var currentLanguageCode = PreciseLocale.GetLanguageID();
            if (!LanguageManager.Instance.IsCultureSupported(currentLanguageCode))
            {
                currentLanguageCode = defaultLanguageCode;
            }

            LanguageManager.Instance.ChangeLanguage(currentLanguageCode);
        }

        public SmartCultureInfo GetCurrentLanguage()
        {
            return LanguageManager.Instance.CurrentlyLoadedCulture;
        }

        public string GetText(string key, string defaultValue = null)
        {
            var text = LanguageManager.Instance.GetTextValue(key);
            // For a missing key "shop_title" with no default given, the result is "|shop_title|".
            return FormatText(text, defaultValue ?? GetUnknownKey(key));
        }

        public string GetText(string key, int count, string defaultValue = null, params object[] parameters)
        {
            // Looks the key up with a count, and the formatted result gets the same fallback rule.
            var text = LanguageManager.Instance.GetTextValue(key, count);
            return FormatText(text, defaultValue ?? GetUnknownKey(key), parameters);
        }

        public string GetText(string key, int count, params object[] parameters)
        {
            return GetText(key, count, GetUnknownKey(key), parameters);
        }

        public string GetText(string key, params object[] parameters)
        {
            // Resolves to the overload taking a default string plus parameters, with "|key|" as
            // the default.
            return GetText(key, GetUnknownKey(key), parameters);
        }

        public string GetText(string key, string defaultValue, params object[] parameters)
        {
            // The text from GetText(key, defaultValue) is formatted a second time with the
            // parameters, so a default can take parameters too. For a missing key with default
            // "{0} coins" and parameter 5, the result is "5 coins".
            var text = GetText(key, defaultValue);
            return FormatText(text, defaultValue ?? GetUnknownKey(key), parameters);
        }

        public ObscuredBool IsLanguageSupported(string languageCode)
        {
            return LanguageManager.Instance.IsCultureSupported(languageCode);
        }

        public IEnumerable<SmartCultureInfo> GetAvailableLanguages()
        {
            return LanguageManager.Instance.GetSupportedLanguages();
        }

        private string FormatText(string localizedText, string defaultValue, object[] parameters = null)
        {
            // Null and empty texts both count as missing and return the default unchanged.
            if (!string.IsNullOrEmpty(localizedText))
            {
                // Tag replacement runs only when the identifier appears in the text.
                if (localizedText.Contains(tagIdentifier))
                {
                    var builder = new StringBuilder(localizedText);
                    ApplyCustomTags(builder);
                    localizedText = builder.ToString();
                }

                // Without parameters the text is returned as is, and its braces are left literal
                // rather than passed to string.Format.
                return parameters != null && parameters.Length > 0 ? string.Format(localizedText, parameters) : localizedText;
            }

            return defaultValue;
        }

        private void ApplyCustomTags(StringBuilder builder)
        {
            // Replacements run in list order, prefix before suffix for each tag, and each one
            // replaces every occurrence in the builder.
            foreach (var customTag in customTags)
            {
                builder.Replace(customTag.Prefix, customTag.ReplacementPrefix);
                builder.Replace(customTag.Suffix, customTag.ReplacementSuffix);
            }
        }

        private string GetUnknownKey(string key)
        {
            return "|" + key + "|";
        }
    }
}
