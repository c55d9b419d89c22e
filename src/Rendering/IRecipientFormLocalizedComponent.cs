/*
 * Contract for components bound to one language and form type, each carrying a key-to-values
 * localization dictionary.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public interface IRecipientFormLocalizedComponent : IRecipientFormComponent
{
    Dictionary<string, List<LocalizationValue>> Localizations { get; set; }
    LocalizationLanguageCode LocalizationCode { get; set; }
    RecipientFormType FormType { get; set; }
}
