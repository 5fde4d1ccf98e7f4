/*
 * Optional settings for FileStore; each property left null makes the store fall back to its own
 * default.
 */
namespace IxvoNo.Internal.File;

public class FileStoreOptions
{
    public string? AppDataRoot { get; set; }

    public string? AppAssetsRoot { get; set; }

    public string? AssetVersion { get; set; }

    public bool? AssetsFileSupportSeek { get; set; }

    public Func<string, IUr>? OpenAppAssetUr { get; set; }

    public Func<string, IUrReader>? CreateAppAssetUrReader { get; set; }
}
