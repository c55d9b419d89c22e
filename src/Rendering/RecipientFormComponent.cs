/*
 * Abstract base giving every component an Order and a template group name.
 */
namespace Engage.RecipientForms.Rendering;

public abstract class RecipientFormComponent : IRecipientFormComponent
{
    public int Order { get; set; }
    public string TemplateGroup { get; set; }
}
