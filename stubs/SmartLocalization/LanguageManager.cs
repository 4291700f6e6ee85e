// Stand-in for the localization library's LanguageManager: the languages the game ships and the texts of
// the loaded one, read from text files under the Resources folder (through Resources.Load<TextAsset>).
// The format is this stand-in's own:
//   Localization/Languages.json          the manifest: a JSON array of cultures, e.g.
//                                        [{"languageCode": "en-US"}, {"languageCode": "de-DE"}];
//                                        the first one is loaded when the manager is made.
//   Localization/Language.<code>.json    one per culture: a JSON object of key -> text. The plural forms
//                                        of a key, when it has them, are "<key>_one" (a count of 1) and
//                                        "<key>_other" (any other count).
// A missing key gives null. The manager lives on a GameObject of its own, which a scene change destroys
// unless SetDontDestroyOnLoad was called; the next use then makes a new one.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        private const string ManifestPath = "Localization/Languages";
        private const string LanguagePathPrefix = "Localization/Language.";

        private static LanguageManager instance;

        private List<SmartCultureInfo> supportedLanguages = new List<SmartCultureInfo>();
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        /// <summary>The manager, made (with the manifest read and its first culture loaded) on first use.</summary>
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
                    instance.LoadManifest();
                }
                return instance;
            }
        }

        /// <summary>The culture whose texts are loaded; null when none could be.</summary>
        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        /// <summary>Keeps the manager across scene changes.</summary>
        public static void SetDontDestroyOnLoad()
        {
            DontDestroyOnLoad(Instance.gameObject);
        }

        /// <summary>The cultures of the manifest, in its order; the same objects each time.</summary>
        public List<SmartCultureInfo> GetSupportedLanguages()
        {
            return supportedLanguages;
        }

        public bool IsCultureSupported(string languageCode)
        {
            return FindCulture(languageCode) != null;
        }

        /// <summary>Loads the texts of the culture; an unknown culture, or one without its file, is logged
        /// and leaves the loaded one as it is.</summary>
        public void ChangeLanguage(string languageCode)
        {
            var culture = FindCulture(languageCode);
            if (culture == null)
            {
                Debug.LogError("[LanguageManager] Culture not in the manifest: " + languageCode);
                return;
            }
            var file = Resources.Load<TextAsset>(LanguagePathPrefix + culture.languageCode);
            if (file == null)
            {
                Debug.LogError("[LanguageManager] No language file in Resources at " + LanguagePathPrefix + culture.languageCode);
                return;
            }
            texts = JObject.Parse(file.text).Properties().ToDictionary(p => p.Name, p => (string)p.Value);
            CurrentlyLoadedCulture = culture;
        }

        /// <summary>The key's text in the loaded language, or null when it has none.</summary>
        public string GetTextValue(string key)
        {
            return key != null && texts.TryGetValue(key, out var text) ? text : null;
        }

        /// <summary>The key's plural form for the count ("&lt;key&gt;_one" or "&lt;key&gt;_other"), else its plain text.</summary>
        public string GetTextValue(string key, int count)
        {
            return GetTextValue(key + (count == 1 ? "_one" : "_other")) ?? GetTextValue(key);
        }

        private SmartCultureInfo FindCulture(string languageCode)
        {
            return supportedLanguages.FirstOrDefault(c => string.Equals(c.languageCode, languageCode, StringComparison.OrdinalIgnoreCase));
        }

        private void LoadManifest()
        {
            var manifest = Resources.Load<TextAsset>(ManifestPath);
            if (manifest == null)
            {
                Debug.LogError("[LanguageManager] No languages manifest in Resources at " + ManifestPath);
                return;
            }
            supportedLanguages = JsonConvert.DeserializeObject<List<SmartCultureInfo>>(manifest.text) ?? new List<SmartCultureInfo>();
            if (supportedLanguages.Count > 0)
            {
                ChangeLanguage(supportedLanguages[0].languageCode);
            }
        }
    }
}
