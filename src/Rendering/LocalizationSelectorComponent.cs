/*
 * Component listing the selectable languages and a default one; it is not tied to a single
 * language.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public class LocalizationSelectorComponent : RecipientFormComponent
{
    public LocalizationLanguageCode DefaultValue { get; set; }
    public List<LocalizationLanguageCode> Localizations { get; set; } = new();
}
