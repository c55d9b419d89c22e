/*
 * Localized component holding the submit label; the builder overwrites its empty default only when
 * given a non-empty label.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public class FormActionButtonsComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations) : RecipientFormLocalizedComponent(formType, localizationCode, localizations)
{
    public string SubmitButtonLabel { get; set; } = string.Empty;
}
