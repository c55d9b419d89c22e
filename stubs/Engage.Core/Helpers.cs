// Stand-in for the core library (Engage.Core), which cannot be had here: text substitution, entity hierarchy and media URLs.
using Engage.Core.Data.Shared;

namespace Engage.Core.Helpers;

public static class StringHelper
{
    /// <summary>
    /// Replaces each key of the substitutions, such as "[# BrandName #]", by its value; null text stays null.
    /// </summary>
    public static string? ApplySubstitutionVariables(string? text, Dictionary<string, string>? substitutions)
    {
        if (text == null || substitutions == null)
        {
            return text;
        }
        foreach (var substitution in substitutions)
        {
            text = text.Replace(substitution.Key, substitution.Value ?? string.Empty);
        }
        return text;
    }
}

public static class BusinessEntityHierarchyHelper
{
    /// <summary>
    /// Gets the entity's own brand name, website and header logo id, each missing one taken from the nearest ancestor that has it.
    /// </summary>
    public static async Task<EntityInheritableData> GetInheritedDataFromHierarchy(Guid entityId, DataReader<BusinessEntity>? reader)
    {
        ArgumentNullException.ThrowIfNull(reader);
        var data = new EntityInheritableData();
        var visited = new HashSet<Guid>();
        Guid? id = entityId;
        while (id is Guid currentId && visited.Add(currentId))
        {
            var entity = await reader.GetAsync(currentId);
            if (entity == null)
            {
                break;
            }
            if (data.HeaderLogoId == Guid.Empty)
            {
                data.HeaderLogoId = entity.HeaderLogoId;
            }
            if (string.IsNullOrEmpty(data.BrandName))
            {
                data.BrandName = entity.BrandName ?? string.Empty;
            }
            if (string.IsNullOrEmpty(data.Website))
            {
                data.Website = entity.Website;
            }
            id = entity.ParentId;
        }
        return data;
    }
}

public static class ImageLibraryHelper
{
    public static string GetAbsoluteImageURL(ImageLibraryRecord image, string blobBaseUrl)
    {
        return CombineUrl(blobBaseUrl, image.StoragePath);
    }

    internal static string CombineUrl(string baseUrl, string path)
    {
        return $"{baseUrl.TrimEnd('/')}/{path.TrimStart('/')}";
    }
}

public static class VideoLibraryHelper
{
    /// <summary>
    /// Gets the URL of the video's captions file in the given language.
    /// </summary>
    public static string GetAbsoluteVttURL(VideoLibraryRecord video, string blobBaseUrl, LocalizationLanguageCode localizationCode)
    {
        return ImageLibraryHelper.CombineUrl(ImageLibraryHelper.CombineUrl(blobBaseUrl, video.StoragePath), $"{localizationCode.ToCode()}.vtt");
    }

    public static string GetAbsoluteVideoThumbnailURL(VideoLibraryRecord video, string blobBaseUrl)
    {
        return ImageLibraryHelper.CombineUrl(ImageLibraryHelper.CombineUrl(blobBaseUrl, video.StoragePath), video.ThumbnailFileName);
    }
}
