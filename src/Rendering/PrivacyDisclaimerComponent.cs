/*
 * Localized privacy disclaimer. Only the brand name is set at construction, from its constructor
 * argument. The body, link text, title text and policy URL start empty for callers to fill.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public class PrivacyDisclaimerComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations, string brandName) : RecipientFormLocalizedComponent(formType, localizationCode, localizations)
{
    public string BodyText { get; set; } = string.Empty;
    public string BrandName { get; set; } = brandName;
    public string LinkText { get; set; } = string.Empty;
    public string PrivacyPolicyUrl { get; set; } = string.Empty;
    public string TitleText { get; set; } = string.Empty;
}
