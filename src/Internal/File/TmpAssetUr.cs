namespace IxvoNo.Internal.File;

/// <summary>
/// Writable copy of an app asset, kept under the tmp assets root in a folder per asset version.
/// </summary>
public class TmpAssetUr : UrBase
{
    private readonly string _tmpAssetsRoot;
    private readonly string _assetVersion;

    public TmpAssetUr(string absoluteUri, string tmpAssetsRoot, string assetVersion) : base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsTmpAssetUri(), absoluteUri);
        _tmpAssetsRoot = Check.NotEmpty(tmpAssetsRoot);
        _assetVersion = Check.NotEmpty(assetVersion);
    }

    public override bool TryGetNativePath(out string? nativePath)
    {
        var relative = AbsoluteUri[(UriExt.UriSchemeTmpAsset.Length + 1)..].TrimStart('\\', '/');
        nativePath = Path.Combine(_tmpAssetsRoot, _assetVersion, Uri.UnescapeDataString(relative))
            .NormalizeDirSeparator();
        return true;
    }
}
