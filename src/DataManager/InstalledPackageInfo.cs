/*
 * Persists an installed package's id, version, install time and size as indented JSON, and reads
 * it back.
 */
#nullable enable

using System;
using System.IO;
using System.Text.Json;

namespace IxvoNo.DataManager;

public record InstalledPackageInfo(
    string PackageId,
    string Version,
    DateTime InstalledAt,
    long SizeBytes)
{
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };

    public void SaveTo(string filePath)
    {
        // Creates the parent directory first so saving into a new folder works.
        Directory.CreateDirectory(Path.GetDirectoryName(filePath)!);
        File.WriteAllText(filePath, JsonSerializer.Serialize(this, JsonOptions));
    }

    public static InstalledPackageInfo? LoadFrom(string filePath)
    {
        // A missing file yields null instead of an exception.
        return File.Exists(filePath)
            ? JsonSerializer.Deserialize<InstalledPackageInfo>(File.ReadAllText(filePath))
            : null;
    }
}
