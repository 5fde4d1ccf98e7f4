/*
 * Writer for file-scheme URIs that writes through LocalFileUr handles and rejects any other
 * scheme.
 */
namespace IxvoNo.Internal.File;

public class LocalFileWriter : UrWriterBase
{
    public LocalFileWriter(string absoluteUri) : base(absoluteUri)
    {
        Check.Requires(absoluteUri.IsFileUri(), absoluteUri, nameof(absoluteUri));
    }

    protected override IUr GetUr(string uri)
    {
        return new LocalFileUr(uri);
    }
}
