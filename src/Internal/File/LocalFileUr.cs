/*
 * Handle for file-scheme URIs whose native path is the URI's local path with its directory
 * separators normalized.
 */
namespace IxvoNo.Internal.File;

public class LocalFileUr : UrBase
{
    public LocalFileUr(string absoluteUri) : base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsFileUri(), absoluteUri, nameof(absoluteUri));
    }

    public override bool TryGetNativePath(out string? nativePath)
    {
        nativePath = PathExt.NormalizeDirSeparator(new Uri(AbsoluteUri).LocalPath);
        return true;
    }
}
