/*
 * Writes to app data URIs, applying the same URI and root checks as the reader and resolving each
 * uri through an AppDataUr.
 */
namespace IxvoNo.Internal.File;


public class AppDataWriter : UrWriterBase
{
    private readonly string _appDataRoot;

    public AppDataWriter(string absoluteUri, string appDataRoot) : base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsAppDataUri(), absoluteUri);
        _appDataRoot = Check.NotEmpty(appDataRoot);
    }

    protected override IUr GetUr(string uri)
    {
        return new AppDataUr(uri, _appDataRoot);
    }
}
