// Stand-in for the native device-locale plugin: it answers from the machine's culture
// (CultureInfo.CurrentCulture) instead of asking the phone's settings, the language as the culture
// name that its caller (LocalizationService) compares with the cultures of the game's data.
using System.Globalization;

public static class PreciseLocale
{
    /// <summary>The name of the machine's culture, e.g. "en-US" or "de-DE".</summary>
    public static string GetLanguageID()
    {
        return CultureInfo.CurrentCulture.Name;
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
