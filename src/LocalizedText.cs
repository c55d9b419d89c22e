/*
 * Holds one piece of text tagged with its language code and an optional category.
 */
using Engage.Core.Data.Shared;

namespace Engage.RecipientForms
{
	public class LocalizedText
	{
		public LocalizedText(LocalizationLanguageCode localization, string text, string? category = null)
		{
			Localization = localization;
			Text = text;
			// A null category is stored as an empty string instead.
			Category = category ?? string.Empty;
		}

		public LocalizationLanguageCode Localization { get; set; }
		public string Category { get; set; } = string.Empty;
		public string Text { get; set; } = string.Empty;
	}
}
