/*
 * Reads app asset URIs by checking the URI kind, keeping the asset root, and wrapping each uri in
 * an AppAssetUr that shares that root.
 */
namespace IxvoNo.Internal.File;


public class AppAssetReader : UrReaderBase
{
    private readonly string _appAssetRoot;

    public AppAssetReader(string absoluteUri, string appAssetRoot) :
        base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsAppAssetUri(), absoluteUri);
        _appAssetRoot = Check.NullButNotEmpty(appAssetRoot);
    }

    protected override IUr GetUr(string uri)
    {
        return new AppAssetUr(uri, _appAssetRoot);
    }
}
