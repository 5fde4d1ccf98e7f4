namespace IxvoNo.Internal.File;

/// <summary>
/// Opens the stream of the IUr that the derived reader makes for its URI.
/// </summary>
public abstract class UrReaderBase : IUrReader
{
    protected UrReaderBase(string absoluteUri)
    {
        AbsoluteUri = Check.NotEmpty(absoluteUri);
    }

    public string AbsoluteUri { get; }

    protected abstract IUr? GetUr(string uri);

    public virtual Stream OpenRead()
    {
        var ur = GetUr(AbsoluteUri);
        // App resources have no native path: they are read from the assembly.
        if (ur is AppResUr resUr)
            return resUr.OpenRead();
        if (ur != null && ur.TryGetNativePath(out var path) && path != null)
            return System.IO.File.OpenRead(path);
        throw new FileNotFoundException($"'{AbsoluteUri}' can't be read.", AbsoluteUri);
    }
}
