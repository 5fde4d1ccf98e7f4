/*
 * Opens tmp-asset URIs by resolving each one to a TmpAssetUr. Every such TmpAssetUr shares this
 * reader's root folder and asset version.
 */
namespace IxvoNo.Internal.File;


public class TmpAssetReader : UrReaderBase
{
    private readonly string _tmpAssetsRoot;
    private readonly string _assetVersion;

    public TmpAssetReader(string absoluteUri, string tmpAssetsRoot, string assetVersion) : base(absoluteUri)
    {
        _tmpAssetsRoot = tmpAssetsRoot;
        _assetVersion = assetVersion;
    }

    protected override IUr GetUr(string uri)
    {
        return new TmpAssetUr(uri, _tmpAssetsRoot, _assetVersion);
    }
}
