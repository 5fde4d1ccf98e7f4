namespace IxvoNo.Internal.File;

/// <summary>
/// Base of the IUr kinds that map their URI to a native path: existence, kind, deletion and
/// listing all go through that path, and listings come back as URIs of the same scheme.
/// </summary>
public abstract class UrBase : IUr
{
    protected UrBase(string absoluteUri)
    {
        AbsoluteUri = Check.NotEmpty(absoluteUri);
    }

    public string AbsoluteUri { get; }

    public abstract bool TryGetNativePath(out string? nativePath);

    public virtual bool Exists()
    {
        return TryGetNativePath(out var path) && path != null
            && (System.IO.File.Exists(path) || Directory.Exists(path));
    }

    public virtual void Delete()
    {
        if (!TryGetNativePath(out var path) || path == null)
            return;
        if (Directory.Exists(path))
            Directory.Delete(path, true);
        else if (System.IO.File.Exists(path))
            System.IO.File.Delete(path);
    }

    /// <summary>
    /// A URI ending in "/" is a folder whether or not it exists.
    /// </summary>
    public virtual bool IsFolder()
    {
        return AbsoluteUri.EndsWith("/")
            || (TryGetNativePath(out var path) && Directory.Exists(path));
    }

    public virtual bool IsFile() => !IsFolder();

    public virtual IEnumerable<string> GetFolders()
    {
        return List(Directory.GetDirectories).Select(uri => uri + "/");
    }

    public virtual IEnumerable<string> GetFiles()
    {
        return List(Directory.GetFiles);
    }

    private IEnumerable<string> List(Func<string, string[]> list)
    {
        if (!TryGetNativePath(out var path) || !Directory.Exists(path))
            return [];
        var folderUri = AbsoluteUri.EnsurePathIsFolder();
        return list(path!).Select(p => folderUri + Uri.EscapeDataString(Path.GetFileName(p)));
    }
}
