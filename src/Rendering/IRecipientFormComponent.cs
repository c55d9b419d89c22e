/*
 * Minimal contract for every form component: an integer Order value.
 */
namespace Engage.RecipientForms.Rendering;

public interface IRecipientFormComponent
{
    public int Order { get; set; }
}
