/*
 * Reads app data URIs, requiring a non-empty data root that GetUr passes to each AppDataUr it
 * creates.
 */
namespace IxvoNo.Internal.File;


public class AppDataReader : UrReaderBase
{
    private readonly string _appDataRoot;

    public AppDataReader(string absoluteUri, string appDataRoot) : base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsAppDataUri(), absoluteUri);
        _appDataRoot = Check.NotEmpty(appDataRoot);
    }

    protected override IUr GetUr(string uri)
    {
        return new AppDataUr(uri, _appDataRoot);
    }
}
