// Example caller of the library: registers in-memory records for Production, then runs each job once.
using Engage.Core.Data.Shared;
using Engage.Core.Globals;
using Engage.RecipientForms;
using Engage.RecipientForms.Models;
using Engage.RecipientForms.Rendering;

// Its StoragePath is joined to the Production blob base URL when the logo URL is built, giving the
// base URL followed by /images/fabrikam-logo.png.
var logo = new ImageLibraryRecord { Id = Guid.NewGuid(), StoragePath = "images/fabrikam-logo.png" };
// The parent carries the brand name, website and header logo id. The child below leaves them
// empty, so it takes them from here when the hierarchy is walked.
var parent = new BusinessEntity { Id = Guid.NewGuid(), BrandName = "Fabrikam", Website = "fabrikam", HeaderLogoId = logo.Id };
// Only the privacy policy URL belongs to the child itself; ParentId links it to the parent above.
var child = new BusinessEntity { Id = Guid.NewGuid(), ParentId = parent.Id, PrivacyPolicyUrl = "https://fabrikam.example/privacy" };
// Both entity lookups below read this map. The registered lookup uses the indexer, which throws
// KeyNotFoundException on an unknown id; the default reader uses GetValueOrDefault, which gives
// null.
var entities = new[] { parent, child }.ToDictionary(e => e.Id);
// Both records share the internal id "welcome", one per language, so a lookup by internal id
// returns both and the language picks one.
var videos = new List<VideoLibraryRecord>
{
	new() { Id = Guid.NewGuid(), InternalId = "welcome", LocalizationCode = LocalizationLanguageCode.EnglishUnitedStates, StoragePath = "videos/welcome-en", ThumbnailFileName = "thumbnail.jpg" },
	new() { Id = Guid.NewGuid(), InternalId = "welcome", LocalizationCode = LocalizationLanguageCode.French, StoragePath = "videos/welcome-fr", ThumbnailFileName = "thumbnail.jpg" },
};
// Keys are the codes the languages map to, "en-gb" for GB and "fr" for French. The [# BrandName #]
// token is replaced by the entity's brand name when the title is read.
var localizations = new Dictionary<string, List<LocalizationValue>>
{
	["en-gb"] = [new() { Key = "JourneyPageTitle", Value = "Welcome to [# BrandName #]" }],
	["fr"] = [new() { Key = "JourneyPageTitle", Value = "Bienvenue chez [# BrandName #]" }],
};
LocalizationLanguageCode[] languages = [LocalizationLanguageCode.GB, LocalizationLanguageCode.French];

// Everything is registered for Production only, matching the config's BuildMode. The tests expect
// a lookup for a mode with nothing registered to throw InvalidOperationException.
RecipientFormsRegistry.RegisterBlobStorageBaseUrl(BuildMode.Production, "https://media.fabrikam.example/production");
RecipientFormsRegistry.RegisterBusinessEntitylLookup(BuildMode.Production, id => Task.FromResult(entities[id]));
// Any other id gives null, hidden from the nullable check by null!.
RecipientFormsRegistry.RegisterImageLookup(BuildMode.Production, id => Task.FromResult(logo.Id == id ? logo : null!));
// First throws InvalidOperationException when no video has the id.
RecipientFormsRegistry.RegisterVideolLookup(BuildMode.Production, id => Task.FromResult(videos.First(v => v.Id == id)));
RecipientFormsRegistry.RegisterVideoLookupByInternalId(BuildMode.Production, internalId => Task.FromResult(videos.Where(v => v.InternalId == internalId).ToList()));
// The tests show this default reader answering business entity lookups when the registry has none
// for the mode asked.
DataReaders.SetDataReader<BusinessEntity>(id => Task.FromResult(entities.GetValueOrDefault(id)));

var config = new RecipientJourneyFormBasicConfig { FormId = Guid.NewGuid(), ApiBaseUrl = "http://localhost:5000/api/", BuildMode = BuildMode.Production, Localizations = localizations, ChildJourneyId = Guid.NewGuid(), IsSimulation = true };
var builder = new JourneyPageModelBuilder().WithRecipientJourneyFormBasicConfig(config);

// The child's brand name, website and logo come from the parent. The logo URL is the blob base URL
// joined to the logo's storage path with a single slash between them.
var customization = await RecipientFormUtilities.GetEntityCustomization(child.Id);
builder.WithComponent(new LocalizationSelectorComponent { DefaultValue = LocalizationLanguageCode.GB, Localizations = [.. languages] });

var localizedBuilder = new RecipientJourneyFormLocalizedComponentBuilderBase();
foreach (var language in languages)
{
	// PageTitle looks up JourneyPageTitle in this language, falls back to GB, and replaces the
	// brand token. The French page therefore reads "Bienvenue chez " followed by the brand name.
	var page = new RecipientJourneyFormLocalizedBasicConfigBase(RecipientFormType.JourneyPage, language, localizations, customization.BrandName) { PageTitleLocalizationKey = "JourneyPageTitle" };
	// Each call adds one component or page title for this language. The tests show that a repeat
	// call for the same type and language replaces the earlier one.
	localizedBuilder
		.WithPageTitle(RecipientFormType.JourneyPage, language, page.PageTitle, customization.BrandName)
		.WithHeaderLogos(RecipientFormType.JourneyPage, language, localizations, customization.HeaderLogoUrl)
		.WithPrivacyDisclaimer(RecipientFormType.JourneyPage, language, localizations, customization.BrandName);
}
// Build hands back the builder's own component collection, which is added to the model as a single
// component.
builder.WithComponent(localizedBuilder.Build());
// The per-language titles collected by WithPageTitle become the model's page titles.
builder.Model.PageTitles = localizedBuilder.LocalizedText;

// An exact language match wins, so this is the French record with storage path videos/welcome-fr.
var video = await RecipientFormUtilities.GetVideoByInternalId("welcome", LocalizationLanguageCode.French);

var model = builder.Model;
Console.WriteLine($"Form {model.Id} ({model.CurrentBuildMode}), child journey {model.ChildJourneyId}, simulation {model.Simulation}");
Console.WriteLine($"Brand: {customization.BrandName}, website: {customization.WebsiteUrl}, privacy: {customization.PrivacyPolicyUrl}");
Console.WriteLine($"Logo: {customization.HeaderLogoUrl}");
foreach (var component in model.Components)
{
	Console.WriteLine($"Component {component.Order}: {component.GetType().Name}");
}
foreach (var title in model.PageTitles)
{
	Console.WriteLine($"Page title ({title.Localization}): {title.Text}");
}
Console.WriteLine($"Video {video?.InternalId} ({video?.LocalizationCode})");
// The captions URL joins the base URL, the video's folder and fr.vtt, giving the base URL followed
// by /videos/welcome-fr/fr.vtt. The ! only silences the null warning.
Console.WriteLine($"Captions: {await RecipientFormUtilities.GetClosedCaptionsUrl(video!.Id, LocalizationLanguageCode.French)}");
// The thumbnail URL ends in videos/welcome-fr/thumbnail.jpg under the same base URL.
Console.WriteLine($"Thumbnail: {await RecipientFormUtilities.GetVideoThumbnailUrl(video.Id)}");

/// <summary>
/// The caller's own journey page builder.
/// </summary>
class JourneyPageModelBuilder : JourneyFormModelBuilderBase<JourneyPageModelBuilder, RecipientJourneyFormModelBase>
{
}
