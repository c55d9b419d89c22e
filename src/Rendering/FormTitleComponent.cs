/*
 * Localized component holding the form title; the builder replaces its empty default only with
 * non-empty text.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public class FormTitleComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations) : RecipientFormLocalizedComponent(formType, localizationCode, localizations)
{
    public string FormTitle { get; set; } = string.Empty;
}
