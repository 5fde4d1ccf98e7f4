/*
 * Writes tmp-asset URIs by resolving each one to a TmpAssetUr. Every such TmpAssetUr shares this
 * writer's root folder and asset version.
 */
namespace IxvoNo.Internal.File;


public class TmpAssetWriter : UrWriterBase
{
    private readonly string _tmpAssetsRoot;
    private readonly string _assetVersion;

    public TmpAssetWriter(string absoluteUri, string tmpAssetsRoot, string assetVersion) : base(absoluteUri)
    {
        _tmpAssetsRoot = tmpAssetsRoot;
        _assetVersion = assetVersion;
    }

    protected override IUr GetUr(string uri)
    {
        return new TmpAssetUr(uri, _tmpAssetsRoot, _assetVersion);
    }
}
