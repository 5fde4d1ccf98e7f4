namespace IxvoNo.Internal.File;


public class AppResReader : UrReaderBase
{
    public AppResReader(string absoluteUri) : base(absoluteUri)
    {
        // Only URIs that use the app-resource scheme are accepted by this reader.
        Check.Requires(absoluteUri.IsAppResUri(), absoluteUri);
    }

    protected override IUr GetUr(string uri)
    {
        return new AppResUr(uri);
    }

    /// <summary>
    /// App resources have no native path: they are read from the assembly.
    /// </summary>
    public override Stream OpenRead()
    {
        return new AppResUr(AbsoluteUri).OpenRead();
    }
}
