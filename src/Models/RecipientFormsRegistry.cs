/*
 * Keeps per-build-mode registrations in static concurrent dictionaries: a blob storage base URL
 * plus async lookups for business entities, videos, images, videos by internal id, and a video by
 * internal id and language. It also keeps a process-wide current build mode. Startup code calls
 * SetBuildMode and the Register methods, and consumers later call the Get methods with an explicit
 * mode or with Unspecified. Registering twice for one mode keeps the later value. Every getter
 * goes through GetRegistration, which can return null when nothing matches.
 */
using Engage.Core.Data.Shared;
using Engage.Core.Globals;
using System.Collections.Concurrent;

namespace Engage.RecipientForms.Models;

public static class RecipientFormsRegistry
{
    private static ConcurrentDictionary<BuildMode, string> BlobStorageBaseUrlRegistry { get; } = new();
    private static ConcurrentDictionary<BuildMode, Func<Guid, Task<BusinessEntity>>> BusinessEntityLookupRegistry { get; } = new();
    private static ConcurrentDictionary<BuildMode, Func<Guid, Task<VideoLibraryRecord>>> VideoLookupRegistry { get; } = new();
    private static ConcurrentDictionary<BuildMode, Func<Guid, Task<ImageLibraryRecord>>> ImageLookupRegistry { get; } = new();
    private static ConcurrentDictionary<BuildMode, Func<string, Task<List<VideoLibraryRecord>>>> VideoLookupByInternalIdRegistry { get; } = new();
    private static ConcurrentDictionary<BuildMode, Func<string, LocalizationLanguageCode, Task<VideoLibraryRecord>>> VideoLookupByInternalIdAndLocalizationRegistry { get; } = new();

    /// <summary>
    /// Current mode, used as the fallback for Unspecified lookups. Only SetBuildMode assigns it,
    /// and that method rejects Unspecified.
    /// </summary>
    private static BuildMode BuildMode { get; set; }

    public static void SetBuildMode(BuildMode buildMode)
    {
        if (buildMode == BuildMode.Unspecified)
        {
            throw new InvalidOperationException($"Build mode of Current Environment is not an accepted value for {nameof(RecipientFormsRegistry)}.{nameof(SetBuildMode)}");
        }

        BuildMode = buildMode;
    }

    /// <summary>
    /// Returns the explicit argument unless it is Unspecified. GetBuildMode(X) gives X, while
    /// GetBuildMode() gives the mode last passed to SetBuildMode.
    /// </summary>
    public static BuildMode GetBuildMode(BuildMode buildMode = BuildMode.Unspecified)
    {
        if (buildMode != BuildMode.Unspecified)
        {
            return buildMode;
        }

        return BuildMode;
    }
    
    public static void RegisterBlobStorageBaseUrl(BuildMode buildMode, string baseUrl)
    {
        // AddOrUpdate replaces any existing entry, so the last registration for a mode wins. The
        // same rule holds for every Register method below.
        BlobStorageBaseUrlRegistry.AddOrUpdate(buildMode, baseUrl, (key, old) => baseUrl);
    }

    public static void RegisterBusinessEntitylLookup(BuildMode buildMode, Func<Guid, Task<BusinessEntity>> lookupFunc)
    {
        BusinessEntityLookupRegistry.AddOrUpdate(buildMode, lookupFunc, (key, old) => lookupFunc);
    }

    public static void RegisterVideolLookup(BuildMode buildMode, Func<Guid, Task<VideoLibraryRecord>> lookupFunc)
    {
        VideoLookupRegistry.AddOrUpdate(buildMode, lookupFunc, (key, old) => lookupFunc);
    }

    public static void RegisterImageLookup(BuildMode buildMode, Func<Guid, Task<ImageLibraryRecord>> lookupFunc)
    {
        ImageLookupRegistry.AddOrUpdate(buildMode, lookupFunc, (key, old) => lookupFunc);
    }

    public static void RegisterVideoLookupByInternalId(BuildMode buildMode, Func<string, Task<List<VideoLibraryRecord>>> lookupFunc)
    {
        VideoLookupByInternalIdRegistry.AddOrUpdate(buildMode, lookupFunc, (key, old) => lookupFunc);
    }

    public static void RegisterVideoLookupByInternalIdAndLocalization(BuildMode buildMode, Func<string, LocalizationLanguageCode, Task<VideoLibraryRecord>> lookupFunc)
    {
        VideoLookupByInternalIdAndLocalizationRegistry.AddOrUpdate(buildMode, lookupFunc, (key, old) => lookupFunc);
    }

    public static string GetBlobSorageBaseUrl(BuildMode buildMode)
    {
        return GetRegistration(BlobStorageBaseUrlRegistry, buildMode);
    }

    public static Func<Guid, Task<BusinessEntity>> GetBusinessEntityLookup(BuildMode buildMode)
    {
        return GetRegistration(BusinessEntityLookupRegistry, buildMode);
    }

    public static Func<Guid, Task<VideoLibraryRecord>> GetVideoLookup(BuildMode buildMode)
    {
        return GetRegistration(VideoLookupRegistry, buildMode);
    }

    public static Func<Guid, Task<ImageLibraryRecord>> GetImageLookup(BuildMode buildMode)
    {
        return GetRegistration(ImageLookupRegistry, buildMode);
    }

    public static Func<string, Task<List<VideoLibraryRecord>>> GetVideoLookupByInternalId(BuildMode buildMode)
    {
        return GetRegistration(VideoLookupByInternalIdRegistry, buildMode);
    }

    public static Func<string, LocalizationLanguageCode, Task<VideoLibraryRecord>> GetVideoLookupByInternalIdAndLocalization(BuildMode buildMode)
    {
        return GetRegistration(VideoLookupByInternalIdAndLocalizationRegistry, buildMode);
    }

    /// <summary>
    /// First tries an exact match on the requested mode, which may be Unspecified itself, since
    /// registration does not forbid that key.
    /// </summary>
    private static TResult GetRegistration<TResult>(ConcurrentDictionary<BuildMode, TResult> registry, BuildMode buildMode)
    {
        if (registry.ContainsKey(buildMode))
        {
            return registry[buildMode];
        }

        // The fallback to the current mode applies only when the caller passed Unspecified. A
        // specific mode with no entry does not fall back.
        if (buildMode == BuildMode.Unspecified)
        {
            var currentMode = BuildMode;
            if (registry.ContainsKey(currentMode))
            {
                return registry[currentMode];
            }
        }

        // For these string and delegate types, default is null, so callers must check the result
        // before using or invoking it.
        return default;
    }
}
