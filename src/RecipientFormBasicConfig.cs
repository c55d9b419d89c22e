using Engage.Core.Data.Shared;
using Engage.Core.Globals;

namespace Engage.RecipientForms
{
	/// <summary>
	/// Basic configuration of the recipent form
	/// </summary>
	public class RecipientFormBasicConfig
	{
		/// <summary>
		/// Gets or sets the build mode which can be used to later fetch a video or image that is stored in a CDN blob storage
		/// </summary>
		public BuildMode BuildMode { get; set; }

		/// <summary>
		/// Gets or sets the base url the form uses to fetch sub-components - should be the API or a proxy to it that has same components. Example is http://localhost:5000/api/
		/// </summary>
		public string ApiBaseUrl { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the GUID for the form. The GUID determines what the API fetches to render back out
		/// </summary>
		public Guid FormId { get; set; }

		/// <summary>
		/// Sets the localization codes and their values for the form. All localized text in the form uses this data to find the right locaized value for the user
		/// </summary>
		public Dictionary<string, List<LocalizationValue>> Localizations { get; set; } = new Dictionary<string, List<LocalizationValue>>();

		/// <summary>
		/// Copies references: the Localizations dictionary is shared with the source config, not
		/// cloned.
		/// </summary>
		public virtual void SetProperties(RecipientFormBasicConfig config)
		{
			FormId = config.FormId;
			BuildMode = config.BuildMode;
			ApiBaseUrl = config.ApiBaseUrl;
			Localizations = config.Localizations;
		}
	}
}
