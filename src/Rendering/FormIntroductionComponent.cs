/*
 * Localized component holding introduction text, with a helper that splits text into lines on
 * CRLF, CR, LF or the shared newline constant.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms.Rendering;

public class FormIntroductionComponent(RecipientFormType formType, LocalizationLanguageCode localizationCode, Dictionary<string, List<LocalizationValue>> localizations) : RecipientFormLocalizedComponent(formType, localizationCode, localizations)
{
    public string IntroductionText { get; set; } = string.Empty;
    private string[] newLines = [ "\r\n", "\r", "\n", Core.Globals.Constants.General.NewLine ];
    
    public List<string> SplitLines(string text)
    {
        // Null text gives an empty list. Empty entries are kept, so "a\r\n\r\nb" yields "a", "",
        // "b", because CRLF is matched before a lone CR or LF.
        return text?.Split(newLines, StringSplitOptions.None).ToList() ?? new List<string>();
    }
}
