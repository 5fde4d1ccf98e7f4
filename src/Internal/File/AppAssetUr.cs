/*
 * Maps an app asset URI onto a file under an asset root. If the root is null, TryGetNativePath
 * returns false, and Delete does nothing.
 */
namespace IxvoNo.Internal.File;


public class AppAssetUr : UrBase
{
    private readonly string _appAssetRoot;

    public AppAssetUr(string absoluteUri, string appAssetRoot) : base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsAppAssetUri(), absoluteUri);
        _appAssetRoot = Check.NullButNotEmpty(appAssetRoot);
    }

    public override bool TryGetNativePath(out string? nativePath)
    {
        if (_appAssetRoot is null)
        {
            nativePath = null;
            return false;
        }

        // Skips the scheme, the one character after it and any leading slashes, then
        // percent-decodes the rest, so a tail of "//img/a%20b.png" ends up as "img/a b.png".
        var relative = AbsoluteUri[(UriExt.UriSchemeAppAsset.Length + 1)..].TrimStart('\\', '/');
        nativePath = Path.Combine(_appAssetRoot, Uri.UnescapeDataString(relative)).NormalizeDirSeparator();
        return true;
    }

    public override void Delete()
    {
        // noop
    }
}
