/*
 * Resolves an app data URI to a native path under a non-empty data root, and TryGetNativePath
 * always succeeds.
 */
namespace IxvoNo.Internal.File;


public class AppDataUr : UrBase
{
    private readonly string _appDataRoot;

    public AppDataUr(string absoluteUri, string appDataRoot) : base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsAppDataUri(), absoluteUri);
        _appDataRoot = Check.NotEmpty(appDataRoot);
    }

    public override bool TryGetNativePath(out string? nativePath)
    {
        // Drops the scheme, the character after it and any leading slashes, so the path joins
        // under the root rather than being taken as rooted by Path.Combine.
        var localPath = AbsoluteUri[(UriExt.UriSchemeAppData.Length + 1)..].TrimStart('\\', '/');
        // The path part is percent-decoded, so "%20" becomes a space.
        var local = Uri.UnescapeDataString(localPath);
        nativePath = Path.Combine(_appDataRoot, local).NormalizeDirSeparator();
        return true;
    }
}
