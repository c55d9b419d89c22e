/*
 * Checks the form model builders and localized components against a small set of GB and French
 * strings. The basic builder copies the config onto the model and numbers its components. The
 * journey builder also sets the child journey and the simulation flag. The localized component
 * builder keeps one component per type and language, plus one page title per language. Other cases
 * trace how page titles and localized values fall back from the requested language to GB and then
 * to fixed text, how text splits into lines, and how config fields copy between configs.
 */
using Engage.Core.Data.Shared;
using Engage.Core.Globals;
using Engage.RecipientForms.Rendering;

namespace Engage.RecipientForms.Tests;

public class FormModelTests
{
	/// <summary>
	/// Concrete builder types over the two generic bases, each passing itself as the first type
	/// argument.
	/// </summary>
	private class SignupBuilder : FormModelBuilderBase<SignupBuilder, RecipientFormModelBase> { }
	private class JourneyBuilder : JourneyFormModelBuilderBase<JourneyBuilder, RecipientJourneyFormModelBase> { }

	private const LocalizationLanguageCode GB = LocalizationLanguageCode.GB;
	private const LocalizationLanguageCode French = LocalizationLanguageCode.French;
	private const RecipientFormType Journey = RecipientFormType.JourneyPage;

	/// <summary>
	/// A fresh dictionary on every call, so no case can change another's data. OnlyGB exists only
	/// under "en-gb", which exercises the GB fallback.
	/// </summary>
	private static Dictionary<string, List<LocalizationValue>> Localizations() => new()
	{
		["en-gb"] = [new() { Key = "Title", Value = "Join [# BrandName #]" }, new() { Key = "OnlyGB", Value = "GB text" }],
		["fr"] = [new() { Key = "Title", Value = "Rejoindre [# BrandName #]" }],
	};

	[Fact]
	public void FormModelBuilder_SetsBasicConfigAndOrdersComponents()
	{
		var config = new RecipientFormBasicConfig { FormId = Guid.NewGuid(), ApiBaseUrl = "http://localhost/api/", BuildMode = BuildMode.UAT, Localizations = Localizations() };
		var first = new LocalizationSelectorComponent();
		var second = new LocalizationSelectorComponent();
		var explicitOrder = new LocalizationSelectorComponent { Order = 70 };
		var ownOrder = new LocalizationSelectorComponent { Order = 50 };
		var last = new LocalizationSelectorComponent();

		var model = new SignupBuilder().WithRecipientFormBasicConfig(config)
			.WithComponent(first).WithComponent(second).WithComponent(explicitOrder, 0).WithComponent(ownOrder).WithComponent(last)
			.Model;

		Assert.Equal((config.FormId, "http://localhost/api/", BuildMode.UAT), (model.Id, model.ApiBaseUrl, model.CurrentBuildMode));
		// The model holds the config's own dictionary, not a copy.
		Assert.Same(config.Localizations, model.Localizations);
		// Components added without an order are numbered 10, 20 and, after the 50, 60. The
		// explicit order argument 0 overrides the component's own 70, and an own Order of 50 is
		// kept.
		Assert.Equal([10, 20, 0, 50, 60], model.Components.Select(c => c.Order));
	}

	[Fact]
	public void JourneyFormModelBuilder_AlsoSetsChildJourneyAndSimulation()
	{
		var config = new RecipientJourneyFormBasicConfig { FormId = Guid.NewGuid(), ApiBaseUrl = "http://localhost/api/", BuildMode = BuildMode.Production, ChildJourneyId = Guid.NewGuid(), IsSimulation = true };

		var model = new JourneyBuilder().WithRecipientJourneyFormBasicConfig(config).Model;

		Assert.Equal((config.FormId, "http://localhost/api/", BuildMode.Production), (model.Id, model.ApiBaseUrl, model.CurrentBuildMode));
		Assert.Equal((config.ChildJourneyId, true), (model.ChildJourneyId, model.Simulation));
	}

	[Fact]
	public void LocalizedComponentBuilder_KeepsOneComponentPerTypeAndLanguage()
	{
		var localizations = Localizations();
		var builder = new RecipientJourneyFormLocalizedComponentBuilderBase();
		foreach (var language in new[] { GB, French })
		{
			// Each language gets nine calls. The two header logo calls collapse into one
			// component, and the page title becomes text rather than a component, which leaves
			// seven components per language.
			builder
				.WithPageTitle(Journey, language, "Join [# BrandName #]", "Contoso")
				.WithHeaderLogos(Journey, language, localizations, "old.png")
				.WithHeaderLogos(Journey, language, localizations, $"{language}.png")
				.WithIntroductionText(Journey, language, localizations, "Hello")
				.WithFormTitle(Journey, language, localizations, "")
				.WithFormActionButtons(Journey, language, localizations, "Send")
				.WithPrivacyDisclaimer(Journey, language, localizations, "Contoso")
				.WithSuccessfulSubmission(Journey, language, localizations, "Thanks", "")
				.WithErrorOnSubmission(Journey, language, localizations);
		}
		// Re-adding the GB title replaces the earlier one and moves it to the end, which is why
		// the expected order is French, then GB.
		builder.WithPageTitle(Journey, GB, "Welcome to [# BrandName #]", "Contoso");

		var built = builder.Build();

		Assert.Same(builder.LocalizedComponents, built);
		// Seven components for each of the two languages.
		Assert.Equal(14, built.LocalizedComponents.Count);
		// The later header logo call wins. The file names come from the enum names.
		Assert.Equal(["GB.png", "French.png"], built.LocalizedComponents.OfType<HeaderLogoComponent>().Select(c => c.HeaderLogoUrl));
		// An empty form title is kept as given rather than filled from the localizations.
		Assert.Equal("", built.LocalizedComponents.OfType<FormTitleComponent>().First().FormTitle);
		var success = built.LocalizedComponents.OfType<SuccessfulSubmissionComponent>().First();
		Assert.Equal(("Thanks", ""), (success.Title, success.Text));
		Assert.Equal([(French, "Join Contoso"), (GB, "Welcome to Contoso")], builder.LocalizedText.Select(t => (t.Localization, t.Text)));
		Assert.All(builder.LocalizedText, t => Assert.Equal(FormConstants.PageTitleCategory, t.Category));
	}

	[Fact]
	public void LocalizedBasicConfig_BuildsComponentsAndResolvesPageTitle()
	{
		// The constructor builds the seven localized components for the given type and language;
		// the page title is resolved when it is read.
		var config = new RecipientJourneyFormLocalizedBasicConfigBase(Journey, French, Localizations(), "Contoso") { PageTitleLocalizationKey = "Title" };

		Assert.All(new RecipientFormLocalizedComponent[] { config.HeaderLogo, config.IntroductionText, config.FormTitle, config.PrivacyDisclaimer, config.FormActionButtons, config.SuccessfulSubmission, config.FailedSubmission },
			c => Assert.Equal((Journey, French), (c.FormType, c.LocalizationCode)));
		Assert.Equal("Contoso", config.PrivacyDisclaimer.BrandName);
		// Title exists in French, so the French text is used with the brand substituted.
		Assert.Equal("Rejoindre Contoso", config.PageTitle);
	}

	[Fact]
	public void LocalizedBasicConfig_PageTitleFallsBackToGBThenSetTitleThenFixedText()
	{
		var config = new RecipientJourneyFormLocalizedBasicConfigBase(Journey, French, Localizations(), "Contoso") { PageTitleLocalizationKey = "OnlyGB" };
		// OnlyGB has no French entry, so the GB value is used.
		Assert.Equal("GB text", config.PageTitle);

		config.PageTitle = "My [# BrandName #] page";
		// A non-empty title that has been set is used even though the key still resolves, and its
		// brand token is still replaced.
		Assert.Equal("My Contoso page", config.PageTitle);

		config.PageTitle = "";
		config.PageTitleLocalizationKey = "Missing";
		// With an empty title and a key found in no language, the fixed default text is returned.
		Assert.Equal("Clarity Performance", config.PageTitle);
	}

	[Fact]
	public void GetLocalizedValue_LooksUpLanguageThenGBAndSubstitutes()
	{
		var localizations = Localizations();
		var brand = new Dictionary<string, string> { ["[# BrandName #]"] = "Contoso" };

		Assert.Equal("Rejoindre Contoso", localizations.GetLocalizedValue("Title", French, brand));
		// There are no Spanish entries, so the GB value is used.
		Assert.Equal("GB text", localizations.GetLocalizedValue("OnlyGB", LocalizationLanguageCode.Spanish, brand));
		// A key found in neither the language nor GB gives null.
		Assert.Null(localizations.GetLocalizedValue("Missing", French, brand));
		// A non-empty override text is used instead of the stored value, and it still gets
		// substitution.
		Assert.Equal("Override Contoso", localizations.GetLocalizedValue("Title", French, "Override [# BrandName #]", brand));
		// An empty override falls back to the stored value, and null substitutions leave the token
		// in place.
		Assert.Equal("Rejoindre [# BrandName #]", localizations.GetLocalizedValue("Title", French, "", null!));
	}

	[Fact]
	public void SplitLines_SplitsOnEveryLineBreakForm()
	{
		var component = new FormIntroductionComponent(Journey, GB, new());

		// \r\n counts as one break, and a lone \r or \n each split. The empty line between the two
		// \n is kept, and the NewLine token splits like any other break.
		Assert.Equal(["a", "b", "c", "", "d", "e"], component.SplitLines($"a\r\nb\rc\n\nd{Engage.Core.Globals.Constants.General.NewLine}e"));
		// Null gives an empty sequence rather than an exception.
		Assert.Empty(component.SplitLines(null!));
	}

	[Fact]
	public void SetProperties_CopiesBasicAndJourneyFields()
	{
		var source = new RecipientJourneyFormBasicConfig { FormId = Guid.NewGuid(), ApiBaseUrl = "http://localhost/api/", BuildMode = BuildMode.Test, Localizations = Localizations(), ChildJourneyId = Guid.NewGuid(), IsSimulation = true };
		var basic = new RecipientFormBasicConfig();
		var journey = new RecipientJourneyFormBasicConfig();

		// Each config copies the fields it declares. The basic one takes the id, API base URL,
		// build mode and localizations; the journey one also takes the child journey id and
		// simulation flag.
		basic.SetProperties(source);
		journey.SetProperties(source);

		Assert.Equal((source.FormId, source.ApiBaseUrl, source.BuildMode), (basic.FormId, basic.ApiBaseUrl, basic.BuildMode));
		Assert.Same(source.Localizations, basic.Localizations);
		Assert.Equal((source.FormId, source.ApiBaseUrl, source.BuildMode, source.ChildJourneyId, true), (journey.FormId, journey.ApiBaseUrl, journey.BuildMode, journey.ChildJourneyId, journey.IsSimulation));
		Assert.Same(source.Localizations, journey.Localizations);
	}
}
