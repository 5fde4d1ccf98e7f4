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
        if (ur != null && ur.TryGetNativePath(out var path) && path != null)
            return System.IO.File.OpenRead(path);
        throw new FileNotFoundException($"'{AbsoluteUri}' can't be read.", AbsoluteUri);
    }
}
