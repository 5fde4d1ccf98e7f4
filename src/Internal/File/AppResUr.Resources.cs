using System.Reflection;

namespace IxvoNo.Internal.File;

/// <summary>
/// App resources are manifest resources of the loaded assemblies: the URI path, with "/" read
/// as ".", is the resource name (e.g. dorvafen-app-res:/IxvoNo/Data/a.txt is "IxvoNo.Data.a.txt").
/// They are read-only and have no native path.
/// </summary>
public partial class AppResUr
{
    private string ResourceName =>
        Uri.UnescapeDataString(AbsoluteUri[(UriExt.UriSchemeAppRes.Length + 1)..].Trim('/', '\\'))
            .Replace('/', '.').Replace('\\', '.');

    private static IEnumerable<(Assembly Assembly, string Name)> AllResources() =>
        AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
            .SelectMany(a => a.GetManifestResourceNames().Select(n => (a, n)));

    public bool TryGetNativePath(out string? nativePath)
    {
        nativePath = null;
        return false;
    }

    public bool Exists() => IsFile() || IsFolder();

    public void Delete() => throw new NotSupportedException("App resources can't be deleted.");

    public bool IsFolder() => AllResources().Any(r => r.Name.StartsWith(ResourceName + "."));

    public bool IsFile() => AllResources().Any(r => r.Name == ResourceName);

    /// <summary>
    /// Resource names keep no folders: every resource under the prefix is listed as a file.
    /// </summary>
    public IEnumerable<string> GetFolders() => [];

    public IEnumerable<string> GetFiles()
    {
        var prefix = ResourceName + ".";
        var folderUri = AbsoluteUri.EnsurePathIsFolder();
        return AllResources().Where(r => r.Name.StartsWith(prefix))
            .Select(r => folderUri + Uri.EscapeDataString(r.Name[prefix.Length..])).ToList();
    }

    public Stream OpenRead()
    {
        var (assembly, name) = AllResources().FirstOrDefault(r => r.Name == ResourceName);
        return assembly?.GetManifestResourceStream(name)
               ?? throw new FileNotFoundException($"No resource '{ResourceName}'.", AbsoluteUri);
    }
}
