namespace IxvoNo.DataManager;

/// <summary>
/// One entry of the data package catalogue: the feed id, a display name, a description, an
/// estimated size in bytes, feature tags and the language codes it serves.
/// </summary>
public record DataPackageInfo(
    string PackageId,
    string DisplayName,
    string Description,
    long EstimatedSize,
    IReadOnlyList<string> Tags,
    IReadOnlyList<string> LanguageCodes);
