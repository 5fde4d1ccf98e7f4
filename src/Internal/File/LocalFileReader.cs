/*
 * Reader for file-scheme URIs that opens them through LocalFileUr handles and rejects any other
 * scheme.
 */
namespace IxvoNo.Internal.File;

public class LocalFileReader : UrReaderBase
{
    public LocalFileReader(string absoluteUri) : base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsFileUri(), absoluteUri, nameof(absoluteUri));
    }

    protected override IUr? GetUr(string uri)
    {
        return new LocalFileUr(uri);
    }
}
