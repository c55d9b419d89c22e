/*
 * Checks the registry of per-mode lookups and the utilities that use it to resolve business
 * entities, images, videos and their URLs. The constructor re-registers the Production records
 * from TestData before every case. Registrations made here for Test persist in the static registry
 * from one case to the next. Cases cover the current build mode, brand data inherited from a
 * parent entity, the order in which a video is chosen by internal id and language, and the
 * fallbacks when a record or URL can't be found. Nothing is registered for UAT, so its lookups
 * throw or give null or a not-found value.
 */
using Engage.Core.Data.Shared;
using Engage.Core.Globals;
using Engage.Core.Globals.Constants;
using Engage.RecipientForms.Models;

namespace Engage.RecipientForms.Tests;

public class RegistryAndUtilitiesTests
{
	private const LocalizationLanguageCode French = LocalizationLanguageCode.French;
	private const LocalizationLanguageCode Spanish = LocalizationLanguageCode.Spanish;

	/// <summary>
	/// xUnit creates a new instance for every case, so this runs before each one.
	/// </summary>
	public RegistryAndUtilitiesTests() => TestData.Register();

	[Fact]
	public void Registry_KeepsRegistrationsPerModeAndResolvesUnspecifiedToCurrentMode()
	{
		// Unspecified cannot become the current mode, since it stands for the current mode itself.
		Assert.Throws<InvalidOperationException>(() => RecipientFormsRegistry.SetBuildMode(BuildMode.Unspecified));
		RecipientFormsRegistry.RegisterBlobStorageBaseUrl(BuildMode.Test, "https://old.test");
		// A second registration for the same mode replaces the first.
		RecipientFormsRegistry.RegisterBlobStorageBaseUrl(BuildMode.Test, "https://blob.test/test");
		RecipientFormsRegistry.SetBuildMode(BuildMode.Test);

		// Without an argument GetBuildMode gives the current mode; given a concrete mode, it
		// returns that mode unchanged.
		Assert.Equal((BuildMode.Test, BuildMode.UAT), (RecipientFormsRegistry.GetBuildMode(), RecipientFormsRegistry.GetBuildMode(BuildMode.UAT)));
		// Unspecified resolves to the current mode, Test.
		Assert.Equal("https://blob.test/test", RecipientFormsRegistry.GetBlobSorageBaseUrl(BuildMode.Unspecified));
		Assert.Equal(TestData.BlobUrl, RecipientFormsRegistry.GetBlobSorageBaseUrl(BuildMode.Production));
		// The registry gives null for UAT rather than throwing; a later case shows the utility
		// GetBlobStorageBaseUrl throwing instead.
		Assert.Null(RecipientFormsRegistry.GetBlobSorageBaseUrl(BuildMode.UAT));
	}

	[Fact]
	public async Task GetEntityCustomization_InheritsBrandWebsiteAndLogoFromParent()
	{
		// Walking from the child, it has no brand, website or logo, so all three come from the
		// parent; the privacy URL is the child's own.
		var byId = await RecipientFormUtilities.GetEntityCustomization(TestData.Child.Id);
		var byEntity = await RecipientFormUtilities.GetEntityCustomization(TestData.Child);

		foreach (var customization in new[] { byId, byEntity })
		{
			Assert.Equal(("Contoso", "contoso", "https://child.test/privacy"), (customization.BrandName, customization.WebsiteUrl, customization.PrivacyPolicyUrl));
			// The base URL's trailing slash and the path's leading slash collapse into one.
			Assert.Equal("https://blob.test/production/images/logo.png", customization.HeaderLogoUrl);
		}
	}

	[Fact]
	public async Task GetEntityCustomization_UnknownIdThrowsAndUnresolvedLogoIsNotFoundImage()
	{
		// An id that no reader knows is expected to throw InvalidOperationException.
		await Assert.ThrowsAsync<InvalidOperationException>(() => RecipientFormUtilities.GetEntityCustomization(Guid.NewGuid()));

		// Its logo id is unknown to the image lookup, which throws KeyNotFoundException, yet the
		// logo URL is expected to be the not-found image.
		var customization = await RecipientFormUtilities.GetEntityCustomization(TestData.LogoMissing.Id);

		Assert.Equal(("Solo", General.ImageNotFoundURL), (customization.BrandName, customization.HeaderLogoUrl));
	}

	[Fact]
	public async Task GetBusinessEntity_UsesRegisteredLookupElseProductionDefaultReaderElseThrows()
	{
		var registered = new BusinessEntity { Id = TestData.Parent.Id };
		Func<Guid, Task<BusinessEntity>> lookup = id => Task.FromResult(registered);
		// Only Test gets a registered entity lookup; UAT and Production have none.
		RecipientFormsRegistry.RegisterBusinessEntitylLookup(BuildMode.Test, lookup);

		Assert.Same(registered, await RecipientFormUtilities.GetBusinessEntity(TestData.Parent.Id, BuildMode.Test));
		Assert.Same(lookup, RecipientFormUtilities.GetEntityRetriever(BuildMode.Test));
		// With no mode given, the default reader set in TestData answers and returns the shared
		// record.
		Assert.Same(TestData.Parent, await RecipientFormUtilities.GetBusinessEntity(TestData.Parent.Id));
		Assert.Same(TestData.Parent, await RecipientFormUtilities.GetEntityRetriever()(TestData.Parent.Id));
		// UAT has neither a lookup nor a fallback here, so both calls throw.
		await Assert.ThrowsAsync<InvalidOperationException>(() => RecipientFormUtilities.GetBusinessEntity(TestData.Parent.Id, BuildMode.UAT));
		Assert.Throws<InvalidOperationException>(() => RecipientFormUtilities.GetEntityRetriever(BuildMode.UAT));
	}

	[Fact]
	public async Task VideoLookups_FindByIdAndByInternalIdAndLanguage()
	{
		Assert.Same(TestData.WelcomeFrench, await RecipientFormUtilities.GetVideo(TestData.WelcomeFrench.Id));
		// The results follow the order of the records in TestData's list.
		Assert.Equal([TestData.WelcomeFrench, TestData.WelcomeEnglish], await RecipientFormUtilities.GetVideosByInternalId("welcome"));
		// The Production lookup gives null when nothing matches, yet the result is an empty list.
		Assert.Empty(await RecipientFormUtilities.GetVideosByInternalId("missing"));
		Assert.Same(TestData.WelcomeFrench, await RecipientFormUtilities.GetVideoByInternalId("welcome", French));
		// No Spanish welcome video exists, so the English (United States) one is chosen.
		Assert.Same(TestData.WelcomeEnglish, await RecipientFormUtilities.GetVideoByInternalId("welcome", Spanish));

		// Once registered for Test, this lookup does the search and its result is returned as is.
		RecipientFormsRegistry.RegisterVideoLookupByInternalIdAndLocalization(BuildMode.Test, (internalId, code) => Task.FromResult(TestData.OutroSpanish));
		Assert.Same(TestData.OutroSpanish, await RecipientFormUtilities.GetVideoByInternalId("welcome", French, BuildMode.Test));

		var error = await Assert.ThrowsAsync<InvalidOperationException>(() => RecipientFormUtilities.GetVideoByInternalId("welcome", French, BuildMode.UAT));
		// The error message names the registration method to call.
		Assert.Contains(nameof(RecipientFormsRegistry.RegisterVideoLookupByInternalIdAndLocalization), error.Message);
		await Assert.ThrowsAsync<InvalidOperationException>(() => RecipientFormUtilities.GetVideo(Guid.NewGuid(), BuildMode.UAT));
		await Assert.ThrowsAsync<InvalidOperationException>(() => RecipientFormUtilities.GetVideosByInternalId("welcome", BuildMode.UAT));
	}

	[Fact]
	public void GetVideoByInternalId_ChoosesExactThenBackupThenEnglishThenFirstElseNull()
	{
		var english = TestData.Video("intro", LocalizationLanguageCode.English);
		var spanish = TestData.Video("intro", Spanish);
		var french = TestData.Video("intro", French);
		var otherFrench = TestData.Video("other", French);

		// Internal ids match regardless of case, and the exact language wins even when listed
		// last.
		Assert.Same(french, RecipientFormUtilities.GetVideoByInternalId("INTRO", [otherFrench, english, spanish, french], French));
		Assert.Null(RecipientFormUtilities.GetVideoByInternalId("outro", [otherFrench, french], French));
		// With French absent, the backup language Spanish is chosen ahead of English.
		Assert.Same(spanish, RecipientFormUtilities.GetVideoByInternalId("intro", [english, spanish], French, Spanish));
		// With neither the language nor a backup given, English is chosen.
		Assert.Same(english, RecipientFormUtilities.GetVideoByInternalId("intro", [spanish, english], French));
		// With no English either, the first video with the internal id is taken.
		Assert.Same(spanish, RecipientFormUtilities.GetVideoByInternalId("intro", [otherFrench, spanish], French));
		// English is chosen before the first match when the backup GB is also absent.
		Assert.Same(english, RecipientFormUtilities.GetVideoByInternalId("intro", [french, english], Spanish, LocalizationLanguageCode.GB));
		// Here a backup is given and neither it nor English is present, and the result is null
		// even though a French video matches.
		Assert.Null(RecipientFormUtilities.GetVideoByInternalId("intro", [french], Spanish, LocalizationLanguageCode.GB));
		Assert.Null(RecipientFormUtilities.GetVideoByInternalId("intro", null, French));
	}

	[Fact]
	public async Task ImageLookupAndUrl_JoinBlobBaseUrlOrGiveNotFoundImage()
	{
		Assert.Same(TestData.Logo, await RecipientFormUtilities.GetImage(TestData.Logo.Id));
		Assert.Equal("https://blob.test/production/images/logo.png", await RecipientFormUtilities.GetImageUrl(TestData.Logo.Id));
		// A null image gives the not-found image without needing a base URL, even for UAT.
		Assert.Equal(General.ImageNotFoundURL, RecipientFormUtilities.GetImageUrl(null, BuildMode.UAT));
		// The base URL is returned as registered, trailing slash included.
		Assert.Equal(TestData.BlobUrl, RecipientFormUtilities.GetBlobStorageBaseUrl(BuildMode.Production));

		var error = await Assert.ThrowsAsync<InvalidOperationException>(() => RecipientFormUtilities.GetImage(TestData.Logo.Id, BuildMode.UAT));
		Assert.Contains(nameof(RecipientFormsRegistry.RegisterImageLookup), error.Message);
		// UAT has no base URL registered, so building a URL for a real image throws, just as
		// GetBlobStorageBaseUrl does.
		Assert.Throws<InvalidOperationException>(() => RecipientFormUtilities.GetImageUrl(TestData.Logo, BuildMode.UAT));
		Assert.Throws<InvalidOperationException>(() => RecipientFormUtilities.GetBlobStorageBaseUrl(BuildMode.UAT));
	}

	[Fact]
	public async Task VideoUrls_JoinBlobBaseUrlOrGiveEmptyCaptionsAndNotFoundThumbnail()
	{
		var video = TestData.WelcomeFrench;

		// The folder is videos/welcome-French, named after the enum value, and Spanish maps to the
		// code es, so the captions file is es.vtt in that folder.
		Assert.Equal("https://blob.test/production/videos/welcome-French/es.vtt", await RecipientFormUtilities.GetClosedCaptionsUrl(video.Id, Spanish));
		Assert.Equal("https://blob.test/production/videos/welcome-French/thumb.jpg", await RecipientFormUtilities.GetVideoThumbnailUrl(video.Id));
		Assert.Equal(await RecipientFormUtilities.GetVideoThumbnailUrl(video.Id), RecipientFormUtilities.GetThumbnailUrl(video));
		// An unknown video id gives an empty captions URL, but the not-found image for the
		// thumbnail.
		Assert.Equal("", await RecipientFormUtilities.GetClosedCaptionsUrl(Guid.NewGuid(), French));
		Assert.Equal(General.ImageNotFoundURL, await RecipientFormUtilities.GetVideoThumbnailUrl(Guid.NewGuid()));
	}
}
