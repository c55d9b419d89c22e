/*
 * Builds one set of in-memory records and registers lookups over them for Production, which the
 * registry and utility tests then resolve. Parent and Child form a two-level hierarchy in which
 * the child inherits brand, website and logo. LogoMissing points at a logo that no lookup knows.
 * Register can run many times; each call replaces the Production registrations and the default
 * business entity reader.
 */
using Engage.Core.Data.Shared;
using Engage.Core.Globals;
using Engage.RecipientForms.Models;

// RecipientFormsRegistry and DataReaders are static: the tests that set them don't run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Engage.RecipientForms.Tests;

/// <summary>
/// In-memory records registered for Production, as the library's caller does. Test, UAT and Unspecified are
/// left to the tests; nothing registers UAT or a Production business entity lookup.
/// </summary>
static class TestData
{
	/// <summary>
	/// This trailing slash, together with the logo path's leading slash, checks that URL joining
	/// leaves a single slash.
	/// </summary>
	public const string BlobUrl = "https://blob.test/production/";
	public static readonly ImageLibraryRecord Logo = new() { Id = Guid.NewGuid(), StoragePath = "/images/logo.png" };
	public static readonly BusinessEntity Parent = new() { Id = Guid.NewGuid(), BrandName = "Contoso", Website = "contoso", HeaderLogoId = Logo.Id, PrivacyPolicyUrl = "https://contoso.test/privacy" };
	public static readonly BusinessEntity Child = new() { Id = Guid.NewGuid(), ParentId = Parent.Id, PrivacyPolicyUrl = "https://child.test/privacy" };
	/// <summary>
	/// Its logo id is new, so the image lookup throws for it.
	/// </summary>
	public static readonly BusinessEntity LogoMissing = new() { Id = Guid.NewGuid(), BrandName = "Solo", HeaderLogoId = Guid.NewGuid() };
	public static readonly VideoLibraryRecord WelcomeFrench = Video("welcome", LocalizationLanguageCode.French);
	public static readonly VideoLibraryRecord WelcomeEnglish = Video("welcome", LocalizationLanguageCode.EnglishUnitedStates);
	public static readonly VideoLibraryRecord OutroSpanish = Video("outro", LocalizationLanguageCode.Spanish);
	/// <summary>
	/// GetVideosByInternalId returns matches in this order.
	/// </summary>
	private static readonly List<VideoLibraryRecord> Videos = [WelcomeFrench, WelcomeEnglish, OutroSpanish];
	private static readonly Dictionary<Guid, BusinessEntity> Entities = new[] { Parent, Child, LogoMissing }.ToDictionary(e => e.Id);

	/// <summary>
	/// StoragePath uses the enum name, so French gives videos/welcome-French, while captions files
	/// use the short code.
	/// </summary>
	public static VideoLibraryRecord Video(string internalId, LocalizationLanguageCode code) =>
		new() { Id = Guid.NewGuid(), InternalId = internalId, LocalizationCode = code, StoragePath = $"videos/{internalId}-{code}", ThumbnailFileName = "thumb.jpg" };

	public static void Register()
	{
		RecipientFormsRegistry.RegisterBlobStorageBaseUrl(BuildMode.Production, BlobUrl);
		// Any other id throws KeyNotFoundException inside the lambda, before a task is created.
		RecipientFormsRegistry.RegisterImageLookup(BuildMode.Production, id => Task.FromResult(Logo.Id == id ? Logo : throw new KeyNotFoundException()));
		// An unknown id gives null.
		RecipientFormsRegistry.RegisterVideolLookup(BuildMode.Production, id => Task.FromResult(Videos.FirstOrDefault(v => v.Id == id)!));
		// When nothing matches, this gives null rather than an empty list.
		RecipientFormsRegistry.RegisterVideoLookupByInternalId(BuildMode.Production, internalId =>
			Task.FromResult(Videos.Where(v => v.InternalId == internalId).ToList() is { Count: > 0 } found ? found : null!));
		DataReaders.SetDataReader<BusinessEntity>(id => Task.FromResult(Entities.GetValueOrDefault(id)));
	}
}
