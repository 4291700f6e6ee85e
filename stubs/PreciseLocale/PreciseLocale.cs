// Stand-in for the native device-locale plugin: it answers from the machine's culture
// (CultureInfo.CurrentCulture) instead of asking the phone's settings.
using System.Globalization;

public static class PreciseLocale
{
    /// <summary>The two-letter language of the machine's culture, e.g. "en" or "de".</summary>
    public static string GetLanguageID()
    {
        return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }

    /// <summary>The two-letter region of the machine's culture, e.g. "US"; the invariant culture
    /// names no region and answers an empty string.</summary>
    public static string GetRegion()
    {
        var culture = CultureInfo.CurrentCulture;
        if (culture.Name.Length == 0)
        {
            return string.Empty;
        }
        return new RegionInfo(CultureInfo.CreateSpecificCulture(culture.Name).Name).TwoLetterISORegionName;
    }
}
