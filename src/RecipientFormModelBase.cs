using Engage.Core.Data.Shared;
using Engage.Core.Globals;
using Engage.RecipientForms.Rendering;

namespace Engage.RecipientForms
{
	/// <summary>
	/// Base type for building out any new type of recipient form
	/// </summary>
	public class RecipientFormModelBase
	{
		/// <summary>
		/// ID of the form. Example use of this ID: your form would call to the api GetFormComponents method with this ID
		/// </summary>
		public Guid Id { get; set; }

		/// <summary>
		/// Gets or sets the current build mode of the form. This is used for knowing what environment to find a video from in our blob storage, or an image, as an example
		/// </summary>
		public BuildMode CurrentBuildMode { get; set; }

		/// <summary>
		/// Gets or sets the base API url for the form to use when retreiving components from the API
		/// </summary>
		public string ApiBaseUrl { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the localizations for the form as a dictionary. The key of the dictionary is the localization code (en-us for english) and the list of localization values are the localized strings for replacing the keys on the form
		/// </summary>
		public Dictionary<string, List<LocalizationValue>> Localizations { get; set; } = new Dictionary<string, List<LocalizationValue>>();

		/// <summary>
		/// Gets or sets the components of the form that were fetched from the API (meaning the resulting model of the form)
		/// </summary>
		public List<IRecipientFormComponent> Components { get; set; } = new List<IRecipientFormComponent>();
	}
}
