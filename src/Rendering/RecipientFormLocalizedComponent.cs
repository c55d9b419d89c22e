/*
 * Abstract base for per-language components. Its constructor stores the form type, language and
 * localization dictionary, and subclasses forward these through their primary constructors.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public abstract class RecipientFormLocalizedComponent: RecipientFormComponent, IRecipientFormLocalizedComponent
{
    public LocalizationLanguageCode LocalizationCode { get; set; }
    public Dictionary<string, List<LocalizationValue>> Localizations { get; set; } = new();
    public RecipientFormType FormType { get; set; }
        
    public RecipientFormLocalizedComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations)
    {
        FormType = formType;
        LocalizationCode = localizationCode;
        // The caller's dictionary is stored by reference and replaces the empty initializer, so
        // components built from one dictionary share it.
        Localizations = localizations;
    }
}
