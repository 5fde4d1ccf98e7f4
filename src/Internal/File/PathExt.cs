using System.Text.RegularExpressions;

namespace IxvoNo.Internal.File;

/// <summary>
/// Path helpers that work on native paths and on store URIs alike.
/// </summary>
public static class PathExt
{
    private static readonly Regex RootPrefix = new(@"^([a-zA-Z][a-zA-Z0-9+.\-]*:)?[/\\]*");

    public static string EnsurePathHasRoot(string path) =>
        path.StartsWith('/') || path.StartsWith('\\') ? path : "/" + path;

    public static string NormalizeDirSeparator(this string path) =>
        path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);

    public static string EnsurePathIsFolder(this string path) =>
        path.EndsWith('/') || path.EndsWith('\\') ? path : path + "/";

    public static string ToUnixPath(string path) => path.Replace('\\', '/');

    /// <summary>
    /// The extension without its dot ("a/b.txt" gives "txt").
    /// </summary>
    public static string GetFileExt(string path) => Path.GetExtension(path).TrimStart('.');

    public static string Normalize(string path) => Path.GetFullPath(path);

    /// <summary>
    /// Joins the non-empty parts with "/" and resolves "." and ".." segments, keeping a scheme
    /// or root prefix ("OEBPS/text", "../img/a.png" gives "OEBPS/img/a.png").
    /// </summary>
    public static string Combine(params string[] paths)
    {
        var joined = string.Empty;
        foreach (var part in paths.Where(p => !string.IsNullOrEmpty(p)))
            joined = joined.Length == 0 ? part : joined.TrimEnd('/', '\\') + "/" + part.TrimStart('/', '\\');

        var prefix = RootPrefix.Match(joined).Value;
        var segments = new List<string>();
        foreach (var segment in joined[prefix.Length..].Split('/', '\\'))
        {
            if (segment is "." or "")
                continue;
            if (segment == ".." && segments.Count > 0 && segments[^1] != "..")
                segments.RemoveAt(segments.Count - 1);
            else if (segment != ".." || prefix.Length == 0)
                segments.Add(segment);
        }
        var trailing = joined.EndsWith('/') || joined.EndsWith('\\') ? "/" : string.Empty;
        return prefix + string.Join("/", segments) + (segments.Count > 0 ? trailing : string.Empty);
    }
}
