/*
 * Wraps System.IO calls for listing folders, looking up sizes, renaming to numbered names and
 * copying directories. GetAllFiles walks a tree lazily and depth-first, yielding a folder's own
 * files before it descends. GetNextNonExistFilePath picks a free numbered sibling name.
 * RenameToNextNumberedName uses IsDirectory to choose the file or folder branch, then moves or
 * copies the source to that name.
 */
using IxvoNo.Internal.Extensions;


namespace IxvoNo.Internal.File;


public static class FileEx
{
    /// <summary>
    /// Nothing is read until enumeration starts; for a/x.txt and a/b/y.txt the order is x.txt, then
    /// y.txt.
    /// </summary>
    public static IEnumerable<string> GetAllFiles(string folderPath)
    {
        var files = GetFiles(folderPath);

        foreach (var file in files)
        {
            yield return file;
        }

        var folders = GetFolders(folderPath);

        foreach (var folder in folders)
        {
            var subFiles = GetAllFiles(folder);

            foreach (var file in subFiles)
            {
                yield return file;
            }
        }
    }

    public static IEnumerable<string> GetFiles(string folderPath)
    {
        Check.NotEmpty(folderPath);

        return Directory.GetFiles(folderPath);
    }

    public static IEnumerable<string> GetFolders(string folderPath)
    {
        Check.NotEmpty(folderPath);

        return Directory.GetDirectories(folderPath);
    }

    public static void EnsureFolderExists(string folderPath)
    {
        Check.NotEmpty(folderPath);

        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }
    }

    /// <summary>
    /// -1 marks a null or empty path, a missing file or a directory (FileInfo.Exists is false for
    /// directories), which keeps it distinct from a real 0-byte file.
    /// </summary>
    public static long GetFileSize(string? filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return -1L;
        }

        var info = new FileInfo(filePath);

        if (!info.Exists)
        {
            return -1L;
        }

        return info.Length;
    }

    /// <summary>
    /// "out/report.txt" gives "out/report-1.txt", or "-2" if that exists; "report-3.txt" continues
    /// to "report-4.txt"; "my-file.txt" has a non-numeric last part, so it becomes "my-file-1.txt".
    /// </summary>
    public static string GetNextNonExistFilePath(string filePathOrDir)
    {
        Check.NotEmpty(filePathOrDir);

        // With a trailing slash the name part would be empty, so "out/data/" is trimmed to be
        // handled like "out/data".
        filePathOrDir = filePathOrDir.TrimEnd('/', '\\');

        var dir = Path.GetDirectoryName(filePathOrDir) ?? string.Empty;
        var fileName = Path.GetFileNameWithoutExtension(filePathOrDir);
        var ext = Path.GetExtension(filePathOrDir);

        var nameParts = fileName.Split('-').ToList();
        var num = 0;

        // A failed TryParse sets num to 0, so counting restarts at 1 on a newly appended part.
        if (nameParts.Count == 1 || !int.TryParse(nameParts[^1], out num))
        {
            nameParts.Add(string.Empty);
        }

        string newPath;

        // Both file and directory existence are tested, so the chosen name is free for either
        // kind.
        do
        {
            nameParts[^1] = (++num).ToString();
            newPath = Path.Combine(dir, $"{nameParts.Join("-")}{ext}");
        } while (System.IO.File.Exists(newPath) || Directory.Exists(newPath));

        return newPath;
    }

    public static string RenameToNextNumberedName(string filePathOrDir, bool keepSource = false)
    {
        // The free name is computed before the source moves, and the source must exist because
        // IsDirectory reads its attributes.
        var newPath = GetNextNonExistFilePath(filePathOrDir);

        if (IsDirectory(filePathOrDir))
        {
            if (keepSource)
            {
                CopyDirectory(filePathOrDir, newPath, true);
            }
            else
            {
                Directory.Move(filePathOrDir, newPath);
            }
        }
        else
        {
            if (keepSource)
            {
                System.IO.File.Copy(filePathOrDir, newPath);
            }
            else
            {
                System.IO.File.Move(filePathOrDir, newPath);
            }
        }

        return newPath;
    }

    public static bool IsDirectory(string? filePathOrDir)
    {
        // File.GetAttributes throws for a missing path instead of returning false.
        return (System.IO.File.GetAttributes(filePathOrDir!) & FileAttributes.Directory)
               == FileAttributes.Directory;
    }

    public static void CopyDirectory(string sourceDir, string destDir, bool recursive)
    {
        var dir = new DirectoryInfo(sourceDir);

        if (!dir.Exists)
        {
            throw new DirectoryNotFoundException($"Source directory not found: {dir.FullName}");
        }

        // CreateDirectory does nothing when destDir already exists, and CopyTo then overwrites any
        // same-named files there.
        Directory.CreateDirectory(destDir);

        foreach (FileInfo file in dir.GetFiles())
        {
            var targetPath = Path.Combine(destDir, file.Name);
            file.CopyTo(targetPath, true);
        }

        if (!recursive)
        {
            return;
        }

        foreach (DirectoryInfo subDir in dir.GetDirectories())
        {
            var newDestinationDir = Path.Combine(destDir, subDir.Name);
            CopyDirectory(subDir.FullName, newDestinationDir, true);
        }
    }
}
