/*
 * Adds convenience operations built only from IFileStore's public members: deletion, unique and
 * collision-free names, copying, recursive listing, size and line reading, stream readers and
 * relative paths. Several helpers check existence first and return a fallback such as false, -1,
 * null or an empty list instead of throwing, while CopyFile and CopyFilesRecursively let errors
 * propagate.
 */
using System.Text;

namespace IxvoNo.Internal.File;

public static class FileStoreExtensions
{
    /// <summary>
    /// Deletes a file, a folder or both at the path. Any exception gives false, and a path that
    /// exists as neither gives true.
    /// </summary>
    public static bool TryDelete(this IFileStore fs, string fileOrFolderPath)
    {
        Check.NotNull(fs, nameof(fs));
        try
        {
            if (fs.FileExists(fileOrFolderPath))
                fs.DeleteFile(fileOrFolderPath);
            if (fs.FolderExists(fileOrFolderPath))
                fs.DeleteFolder(fileOrFolderPath);
            return true;
        }
        catch (Exception)
        {
            // ignored
        }
        return false;
    }

    /// <summary>
    /// Only builds a path; nothing is created or checked. An extension without a dot gets one, so
    /// prefix log and extension txt give dir/log plus a random name plus .txt.
    /// </summary>
    public static string GetUniqueFilePath(this IFileStore fs, string dir,
        string? fileNamePrefix = null, string? extName = null)
    {
        Check.NotEmpty(dir, nameof(dir));
        fileNamePrefix = fileNamePrefix ?? string.Empty;
        extName = extName ?? string.Empty;
        var fileName = Path.GetRandomFileName();
        if (extName.Length > 0 && !extName.StartsWith("."))
            extName = "." + extName;
        return Path.Combine(dir, fileNamePrefix + fileName + extName);
    }

    /// <summary>
    /// Returns the path without its leading slash when the input resolves to the app-data scheme;
    /// otherwise the input string is returned unchanged.
    /// </summary>
    public static string FilePathFromNative(
        this IFileStore fs, string nativeFilePath)
    {
        var absoluteUri = new Uri(fs.GetAbsoluteUri(nativeFilePath));
        if (absoluteUri.Scheme == UriExt.UriSchemeAppData)
            return absoluteUri.LocalPath.TrimStart('/');
        return nativeFilePath;
    }

    /// <summary>
    /// Replaces invalid path characters with underscores, then adds _1, _2 and so on to the cleaned
    /// name until no folder has that name. Example: if x and x_1 exist, x_2 is returned.
    /// </summary>
    public static string ToValidFolder(IFileStore fs, string folderPath)
    {
        var dirPath = Path.GetInvalidPathChars().Aggregate(folderPath,
            (current, ch) => current.Replace(ch, '_'));
        var i = 1;
        var tmp = dirPath;
        while (fs.FolderExists(dirPath))
        {
            dirPath = $"{tmp}_{i}";
            i++;
        }
        return dirPath;
    }

    /// <summary>
    /// Copies through streams like TryCopy, but throws on failure and does not check whether the
    /// target exists.
    /// </summary>
    public static void CopyFile(this IFileStore fs, string sourceUri,
        string destUri)
    {
        Check.NotEmpty(sourceUri, nameof(sourceUri));
        Check.NotEmpty(destUri, nameof(destUri));
        using var source = fs.OpenRead(sourceUri);
        using var dest = fs.OpenWrite(destUri);
        source.CopyTo(dest);
    }

    /// <summary>
    /// Compares resolved native paths with ordinal string equality, so it throws wherever
    /// NativePath throws.
    /// </summary>
    public static bool IsSameFile(
        this IFileStore fs, string filePath1, string filePath2)
    {
        Check.NotEmpty(filePath1, nameof(filePath1));
        Check.NotEmpty(filePath2, nameof(filePath2));
        return fs.NativePath(filePath1) == fs.NativePath(filePath2);
    }

    /// <summary>
    /// Each source file's path relative to the source folder is appended to the destination folder,
    /// keeping the tree shape: copying src to dst sends src/a/b.txt to dst/a/b.txt.
    /// </summary>
    public static void CopyFilesRecursively(
        this IFileStore fs, string sourceFolderUri, string destFolderUri)
    {
        var sourceFiles = GetFilesRecursively(fs, sourceFolderUri);
        foreach (var sourceFile in sourceFiles)
        {
            var srcFolderUri = new Uri(fs.GetAbsoluteUri(sourceFolderUri.EnsurePathIsFolder()));
            var relativeUri = srcFolderUri.MakeRelativeUri(new Uri(fs.GetAbsoluteUri(sourceFile))).ToString();
            var destFile = PathExt.Combine(destFolderUri, relativeUri);
            CopyFile(fs, sourceFile, destFile);
        }
    }

    /// <summary>
    /// Walks depth-first and lazily: a folder's own files come before those of its subfolders, and
    /// a missing folder yields nothing.
    /// </summary>
    public static IEnumerable<string> GetFilesRecursively(
        this IFileStore fs, string folderUri)
    {
        if (!fs.FolderExists(folderUri)) yield break;
        foreach (var file in fs.GetFiles(folderUri)) yield return file;
        foreach (var folder in fs.GetFolders(folderUri))
        foreach (var file in GetFilesRecursively(fs, folder)) yield return file;
    }

    /// <summary>
    /// Uses the native file size when there is one; otherwise it seeks to the end of the read
    /// stream. Returns -1 when the file is missing or the stream cannot seek.
    /// </summary>
    public static long GetFileSize(this IFileStore fs, string filePath)
    {
        if (!fs.FileExists(filePath))
            return -1L;

        if (fs.TryGetNativePath(filePath, out var nativePath))
            return FileEx.GetFileSize(nativePath);

        using var stream = fs.OpenRead(filePath);
        return !stream.CanSeek ? -1L : stream.Seek(0, SeekOrigin.End);
    }

    /// <summary>
    /// Reads with UTF-8 unless given another encoding. A read error stops reading and returns the
    /// lines gathered so far.
    /// </summary>
    public static List<string> ReadAllLines(this IFileStore fs, string filePath,
        Encoding? encoding = null)
    {
        if (!fs.FileExists(filePath))
            return new List<string>();

        var lines = new List<string>();
        try
        {
            using var fileStream = fs.OpenRead(filePath);
            using var sr = new StreamReader(fileStream, encoding ?? Encoding.UTF8);
            while (!sr.EndOfStream)
            {
                var text = sr.ReadLine();
                lines.Add(text!);
            }
        }
        catch (Exception)
        {
            // ignored
        }

        return lines;
    }

    /// <summary>
    /// The caller owns the returned reader and its stream; null means the file is missing or could
    /// not be opened.
    /// </summary>
    public static StreamReader? CreateStreamReader(this IFileStore fs, string filePath)
    {
        if (!fs.FileExists(filePath))
            return null;

        try
        {
            return new StreamReader(fs.OpenRead(filePath));
        }
        catch (Exception)
        {
            // ignored
        }
        return null;
    }

    /// <summary>
    /// Copies the whole file into memory so that the source stream is closed before returning, then
    /// rewinds the reader to the start of the copy.
    /// </summary>
    public static StreamReader? CreateMemStreamReader(this IFileStore fs, string filePath)
    {
        if (!fs.FileExists(filePath))
            return null;

        try
        {
            using var stream = fs.OpenRead(filePath);
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var sr = new StreamReader(ms);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            return sr;
        }
        catch (Exception)
        {
            // ignored
        }
        return null;
    }

    /// <summary>
    /// Returns the file path relative to the ancestor path.
    /// If the ancestor path is an empty string, the given file path is
    /// returned unchanged.
    /// </summary>
    /// <exception cref="ArgumentException"> when ancestor path is not
    /// an ancestor of file path.</exception>
    public static string GetRelativePath(
        this IFileStore fs, string filePath, string ancestorPath)
    {
        if (string.IsNullOrEmpty(filePath))
            return filePath;

        if (string.IsNullOrEmpty(ancestorPath))
            return filePath;

        var nativeFilePath = fs.NativePath(filePath);
        var ancestor = fs.NativePath(ancestorPath);
        if (nativeFilePath.IndexOf(ancestor, StringComparison.Ordinal) != 0)
            throw new ArgumentException(nameof(ancestorPath));
        // Separators of either kind left at the join are trimmed, so /r/a/b.txt under /r gives
        // a/b.txt.
        return nativeFilePath.Substring(ancestor.Length)
            .TrimStart(new[] { '/', '\\' });
    }
}
