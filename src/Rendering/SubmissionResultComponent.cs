/*
 * Localized component with a title and text for a submission outcome. Both start empty, and
 * subclasses separate success from failure.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public class SubmissionResultComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations) : RecipientFormLocalizedComponent(formType, localizationCode, localizations)
{
    public string Title { get; set; } = string.Empty;
    public string Text { get; set; } = string.Empty;
}
