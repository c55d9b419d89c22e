/*
 * Data-contract result of rendering a form: the render time, template group and content, plus an
 * optional storage path and file name.
 */
using System.Runtime.Serialization;

namespace Engage.RecipientForms;

[DataContract]
public class RenderedRecipientForm
{
    [DataMember]
    public DateTimeOffset RenderedDate { get; set; }
    [DataMember]
    public string TemplateGroup { get; set; } = string.Empty;
    [DataMember]
    public string Content { get; set; } = string.Empty;

    [DataMember]
    public string? StoragePath { get; set; }
    [DataMember]
    public string? FileName { get; set; }
}
