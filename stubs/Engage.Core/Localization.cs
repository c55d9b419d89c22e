// Stand-in for the core library (Engage.Core), which cannot be had here: languages and the localized value lookup.
namespace Engage.Core.Data.Shared;

public enum LocalizationLanguageCode
{
    English,
    EnglishUnitedStates,
    GB,
    French,
    Spanish
}

/// <summary>
/// One localized string under a key.
/// </summary>
public class LocalizationValue
{
    public string Key { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
}

public static class LocalizationExtensions
{
    /// <summary>
    /// Gets the value of the key for the language, else for the fallback language, else null. The dictionary is keyed by
    /// the language's code: "en", "en-us", "en-gb", "fr", "es".
    /// </summary>
    public static string? GetLocalizedValue(this Dictionary<string, List<LocalizationValue>> localizations, string key, LocalizationLanguageCode code, LocalizationLanguageCode fallbackCode)
    {
        return FindValue(localizations, key, code) ?? FindValue(localizations, key, fallbackCode);
    }

    internal static string ToCode(this LocalizationLanguageCode code) => code switch
    {
        LocalizationLanguageCode.English => "en",
        LocalizationLanguageCode.EnglishUnitedStates => "en-us",
        LocalizationLanguageCode.GB => "en-gb",
        LocalizationLanguageCode.French => "fr",
        LocalizationLanguageCode.Spanish => "es",
        _ => code.ToString().ToLowerInvariant()
    };

    private static string? FindValue(Dictionary<string, List<LocalizationValue>> localizations, string key, LocalizationLanguageCode code)
    {
        return localizations.TryGetValue(code.ToCode(), out var values) ? values?.FirstOrDefault(v => v.Key == key)?.Value : null;
    }
}
