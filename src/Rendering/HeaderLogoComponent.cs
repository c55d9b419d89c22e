/*
 * Localized component holding the header logo URL, which defaults to the shared image-not-found
 * URL until it is assigned.
 */
using Engage.Core.Data.Shared;
using Engage.Core.Globals;

namespace Engage.RecipientForms.Rendering;

public class HeaderLogoComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations) : RecipientFormLocalizedComponent(formType, localizationCode, localizations)
{
    public string HeaderLogoUrl { get; set; } = Constants.General.ImageNotFoundURL;
}
