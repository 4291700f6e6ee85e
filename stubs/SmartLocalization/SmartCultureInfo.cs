// Stand-in for the localization library's SmartCultureInfo: one language the game ships, as listed in
// the languages manifest (see LanguageManager).
namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        /// <summary>The culture's code, e.g. "en-US"; its language file is Language.&lt;languageCode&gt;.</summary>
        public string languageCode;
    }
}
