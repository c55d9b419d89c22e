using Engage.Core.Globals.Constants;

namespace Engage.RecipientForms
{
	/// <summary>
	/// Defaults stand until overwritten, so a customization built without entity data still carries
	/// the not-found image and a fixed brand name rather than nulls.
	/// </summary>
	public class EntityCustomization
	{
		/// <summary>
		/// Url to header logo on the form, typically url to camaign asset image
		/// </summary>
		public string HeaderLogoUrl { get; set; } = General.ImageNotFoundURL;

		/// <summary>
		/// Name of the brand of the form, used for the privacy disclaimer and other text that appears on the form
		/// </summary>
		public string BrandName { get; set; } = "Fabrikam Labs";

		/// <summary>
		/// Url to the privacy policy
		/// </summary>
		public string PrivacyPolicyUrl { get; set; } = string.Empty;

		/// <summary>
		/// Website (prefix / subdomain) for the entity on the form
		/// </summary>
		public string WebsiteUrl { get; set; } = string.Empty;
	}
}
