// Stand-in for the core library (Engage.Core), which cannot be had here: the records, with only the fields that are used.
namespace Engage.Core.Data.Shared;

/// <summary>
/// A business entity; brand name, website and header logo left empty are inherited from its parents.
/// </summary>
public class BusinessEntity
{
    public Guid Id { get; set; }
    public Guid? ParentId { get; set; }
    public string? BrandName { get; set; }
    public string? Website { get; set; }
    public Guid HeaderLogoId { get; set; }
    public string? PrivacyPolicyUrl { get; set; }
}

/// <summary>
/// The values an entity takes from the nearest of itself and its ancestors that has them.
/// </summary>
public class EntityInheritableData
{
    public Guid HeaderLogoId { get; set; }
    public string BrandName { get; set; } = string.Empty;
    public string? Website { get; set; }
}

public class ImageLibraryRecord
{
    public Guid Id { get; set; }

    /// <summary>
    /// Path of the image file under the blob storage base URL.
    /// </summary>
    public string StoragePath { get; set; } = string.Empty;
}

public class VideoLibraryRecord
{
    public Guid Id { get; set; }
    public string InternalId { get; set; } = string.Empty;
    public LocalizationLanguageCode LocalizationCode { get; set; }

    /// <summary>
    /// Folder of the video under the blob storage base URL, holding its thumbnail and one captions file (code.vtt) per language.
    /// </summary>
    public string StoragePath { get; set; } = string.Empty;
    public string ThumbnailFileName { get; set; } = string.Empty;
}
