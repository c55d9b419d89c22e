using Engage.Core.Data.Shared;
using Engage.RecipientForms.Rendering;

namespace Engage.RecipientForms
{
	/// <summary>
	/// Base class for all recipient forms which need to be localized as well as custom context for mostly all forms. Does not include base config items such as full config as seen in RecipientJourneyFormBasicConfig
	/// </summary>
	public class RecipientJourneyFormLocalizedBasicConfigBase
	{
		/// <summary>
		/// Backing field holding the fallback title used when no localized value is found.
		/// </summary>
		private string pageTitle = string.Empty;
		/// <summary>
		/// Gets or sets the type of the form being configured. 
		/// </summary>
		public RecipientFormType FormType { get; set; }

		/// <summary>
		/// Gets or sets the localization Code the form should be generated in
		/// </summary>
		public LocalizationLanguageCode LocalizationCode { get; set; }

		/// <summary>
		/// Gets or sets the localization key for the page title, this is only used if a localization dictionary is passed in and the localized value exists in the list of localization values for the current localization code
		/// </summary>
		public string PageTitleLocalizationKey { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the title of the webpage the form will render on. Only used if a localizations dictionary is not passed in or the localization key/code cannot be found for the current localization code
		/// </summary>
		public string PageTitle
		{
			// Computed on every read, so changes to Localizations, LocalizationCode, the key or
			// BrandName take effect at once.
			get
			{
				// The brand name placeholder is substituted into the resolved title.
				var replacements = new Dictionary<string, string>() { { "[# BrandName #]", BrandName } };
				// The fixed text is used only when the localization lookup returns null.
				return RenderingUtilities.GetLocalizedValue(Localizations, PageTitleLocalizationKey, LocalizationCode, pageTitle, replacements) ?? "Clarity Performance";
			}
			// The setter stores the fallback only; reads may still return a localized value.
			set => pageTitle = value;
		}

		/// <summary>
		/// Gets or sets the localizations dictionary - typically you will get this from Get Form Components endpoint in the API
		/// </summary>
		public Dictionary<string, List<LocalizationValue>> Localizations { get; set; } = new Dictionary<string, List<LocalizationValue>>();

		/// <summary>
		/// Gets or sets the brand name to replace formatted strings with
		/// </summary>
		public string BrandName { get; set; }

		/// <summary>
		/// Gets or sets the header logo of the form
		/// </summary>
		public HeaderLogoComponent HeaderLogo { get; set; }
		/// <summary>
		/// Gets or sets the introduction text
		/// </summary>
		public FormIntroductionComponent IntroductionText { get; set; }
		/// <summary>
		/// Gets or sets the form title
		/// </summary>
		public FormTitleComponent FormTitle { get; set; }
		/// <summary>
		/// Gets or sets the privacy disclaimer
		/// </summary>
		public PrivacyDisclaimerComponent PrivacyDisclaimer { get; set; }
		/// <summary>
		/// Gets or sets form action buttons
		/// </summary>
		public FormActionButtonsComponent FormActionButtons { get; set; }
		/// <summary>
		/// Gets or sets successful submission
		/// </summary>
		public SuccessfulSubmissionComponent SuccessfulSubmission { get; set; }
		/// <summary>
		/// Gets or sets failed submission
		/// </summary>
		public FailedSubmissionComponent FailedSubmission { get; set; }

		/// <summary>
		/// All components are built eagerly from the same localizations dictionary; later changes
		/// to Localizations or BrandName do not rebuild them.
		/// </summary>
		public RecipientJourneyFormLocalizedBasicConfigBase(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations, string brandName)
		{
			FormType = formType;
			LocalizationCode = localizationCode;
			Localizations = localizations;
			BrandName = brandName;

			//build out localization based form-context models

			IntroductionText = new FormIntroductionComponent(formType, localizationCode, localizations);
			FormTitle = new FormTitleComponent(formType, localizationCode, localizations);
			// Only the privacy disclaimer receives the brand name, captured at construction time.
			PrivacyDisclaimer = new PrivacyDisclaimerComponent(formType, localizationCode, localizations, brandName);
			FormActionButtons = new FormActionButtonsComponent(formType, localizationCode, localizations);
			SuccessfulSubmission = new SuccessfulSubmissionComponent(formType, localizationCode, localizations);
			HeaderLogo = new HeaderLogoComponent(formType, localizationCode, localizations);
			FailedSubmission = new FailedSubmissionComponent(formType, localizationCode, localizations);
		}
	}
}
