namespace IxvoNo.Internal.File;

/// <summary>
/// Opens a truncated write stream on the native path of the derived writer's IUr, creating the
/// parent folder first.
/// </summary>
public abstract class UrWriterBase : IUrWriter
{
    protected UrWriterBase(string absoluteUri)
    {
        AbsoluteUri = Check.NotEmpty(absoluteUri);
    }

    public string AbsoluteUri { get; }

    protected abstract IUr? GetUr(string uri);

    public virtual Stream OpenWrite()
    {
        var ur = GetUr(AbsoluteUri);
        if (ur == null || !ur.TryGetNativePath(out var path) || path == null)
            throw new NotSupportedException($"'{AbsoluteUri}' can't be written.");
        var dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
            Directory.CreateDirectory(dir);
        return new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
    }
}
