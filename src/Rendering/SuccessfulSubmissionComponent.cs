/*
 * A separate subclass for successful submissions, so the builder's exact-type matching keeps it
 * apart from the failure result.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public class SuccessfulSubmissionComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations) : SubmissionResultComponent(formType, localizationCode, localizations);
