/*
 * Extension helpers that resolve a localized string by key and language and then apply
 * substitution variables. A non-empty override value takes precedence over the dictionary lookup.
 */
using Engage.Core.Data.Shared;
using Engage.Core.Helpers;

namespace Engage.RecipientForms;

public static class RenderingUtilities
{
    public static string GetLocalizedValue(this Dictionary<string, List<LocalizationValue>> localizations, string localizationKey, LocalizationLanguageCode localizationCode, Dictionary<string, string> substitutions)
    {
        // Passes GB as the extra language argument to the core lookup helper, then substitutes
        // variables into whatever value it returns.
        var value = localizations.GetLocalizedValue(localizationKey, localizationCode, LocalizationLanguageCode.GB);
        return StringHelper.ApplySubstitutionVariables(value, substitutions);
    }

    public static string GetLocalizedValue(this Dictionary<string, List<LocalizationValue>> localizations, string localizationKey, LocalizationLanguageCode localizationCode, string overrideValue, Dictionary<string, string> substitutions = null)
    {
        if (!string.IsNullOrEmpty(overrideValue))
        {
            return StringHelper.ApplySubstitutionVariables(overrideValue, substitutions);
        }

        // Null substitutions become an empty dictionary, so the first overload always receives a
        // dictionary.
        return localizations.GetLocalizedValue(localizationKey, localizationCode, substitutions ?? new Dictionary<string, string>());
    }
}
