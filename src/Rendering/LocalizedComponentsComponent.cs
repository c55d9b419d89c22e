/*
 * Container component holding the mixed per-language component list that the builder fills.
 */
namespace Engage.RecipientForms.Rendering;

public class LocalizedComponentsComponent: RecipientFormComponent
{
    public List<IRecipientFormLocalizedComponent> LocalizedComponents { get; set; } = new();
}
