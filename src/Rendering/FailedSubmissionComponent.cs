/*
 * A separate subclass for failed submissions, so the builder's exact-type matching keeps it apart
 * from the success result.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public class FailedSubmissionComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations) : SubmissionResultComponent(formType, localizationCode, localizations);
