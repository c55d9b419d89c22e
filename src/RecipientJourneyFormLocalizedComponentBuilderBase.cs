/*
 * Fluent builder that collects per-language components into one LocalizedComponentsComponent and
 * page titles into a separate LocalizedText list. Each With method builds a component for a form
 * type and language. It sets optional text only when that text is non-empty, so the component's
 * own default otherwise remains. It then hands the component to AddComponent. Calling the same
 * With method twice for one language keeps only the later component. Build returns the accumulated
 * container, while page titles stay in LocalizedText and are not part of Build's result.
 */
using Engage.Core.Data.Shared;
using Engage.RecipientForms.Rendering;

namespace Engage.RecipientForms
{
    public class RecipientJourneyFormLocalizedComponentBuilderBase
    {
        public LocalizedComponentsComponent LocalizedComponents { get; set; } = new();
        public List<LocalizedText> LocalizedText { get; set; } = new();

        public RecipientJourneyFormLocalizedComponentBuilderBase WithPageTitle(RecipientFormType formType, LocalizationLanguageCode localizationCode, string title, string brandName)
        {
            // The placeholder is replaced with the brand name, so "Welcome to [# BrandName #]"
            // with brandName "B" becomes "Welcome to B". A null title yields an empty string.
            var localisedTitle = title?.Replace("[# BrandName #]", brandName) ?? string.Empty;
            AddText(localizationCode, localisedTitle, FormConstants.PageTitleCategory);
            return this;
        }

        public RecipientJourneyFormLocalizedComponentBuilderBase WithHeaderLogos(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations, string logoUrl)
        {
            // The URL is assigned unconditionally, so even an empty logoUrl replaces the
            // component's image-not-found default.
            var component = new HeaderLogoComponent(formType, localizationCode, localizations) { HeaderLogoUrl = logoUrl };
            AddComponent(component);
            return this;
        }

        public RecipientJourneyFormLocalizedComponentBuilderBase WithIntroductionText(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations, string text)
        {
            var component = new FormIntroductionComponent(formType, localizationCode, localizations);
            if (!string.IsNullOrEmpty(text))
            {
                component.IntroductionText = text;
            }
            AddComponent(component);
            return this;
        }

        public RecipientJourneyFormLocalizedComponentBuilderBase WithFormTitle(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations, string text)
        {
            var component = new FormTitleComponent(formType, localizationCode, localizations);
            if (!string.IsNullOrEmpty(text))
            {
                component.FormTitle = text;
            }
            AddComponent(component);
            return this;
        }

        public RecipientJourneyFormLocalizedComponentBuilderBase WithFormActionButtons(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations, string submitLabel)
        {
            var component = new FormActionButtonsComponent(formType, localizationCode, localizations);
            if (!string.IsNullOrEmpty(submitLabel))
            {
                component.SubmitButtonLabel = submitLabel;
            }
            AddComponent(component);
            return this;
        }

        public RecipientJourneyFormLocalizedComponentBuilderBase WithPrivacyDisclaimer(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations, string brandName)
        {
            var component = new PrivacyDisclaimerComponent(formType, localizationCode, localizations, brandName);
            AddComponent(component);
            return this;
        }

        public RecipientJourneyFormLocalizedComponentBuilderBase WithSuccessfulSubmission(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations, string title, string text)
        {
            var component = new SuccessfulSubmissionComponent(formType, localizationCode, localizations);
            if (!string.IsNullOrEmpty(title))
            {
                component.Title = title;
            }
            if (!string.IsNullOrEmpty(text))
            {
                component.Text = text;
            }
            AddComponent(component);
            return this;
        }

        public RecipientJourneyFormLocalizedComponentBuilderBase WithErrorOnSubmission(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations)
        {
            var component = new FailedSubmissionComponent(formType, localizationCode, localizations);
            AddComponent(component);
            return this;
        }

        public LocalizedComponentsComponent Build()
        {
            // Returns the same instance the builder keeps adding to, so later With calls still
            // change what an earlier Build returned.
            return LocalizedComponents;
        }

        internal void AddComponent(IRecipientFormLocalizedComponent component)
        {
            // Matches on the exact runtime type and language. A SuccessfulSubmissionComponent and
            // a FailedSubmissionComponent for GB therefore coexist, although both derive from
            // SubmissionResultComponent.
            LocalizedComponents.LocalizedComponents.RemoveAll(m => m.LocalizationCode == component.LocalizationCode && m.GetType() == component.GetType());
            LocalizedComponents.LocalizedComponents.Add(component);
        }

        internal void AddText(LocalizationLanguageCode localization, string text, string category)
        {
            // Text entries are unique per language and category, so a second page title for a
            // language replaces the first.
            LocalizedText.RemoveAll(m => m.Localization == localization && m.Category == category);
            LocalizedText.Add(new LocalizedText(localization, text, category));
        }
    }
}
