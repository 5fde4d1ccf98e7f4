/*
 * Installs the data packages listed in DataPackageRegistry into a local data directory and tracks
 * which of them are installed. InstallAsync asks the feed client for the newest version and
 * downloads the .nupkg to a temporary file. It then unpacks the archive's content files into the
 * data directory, and only after that writes a per-package JSON marker under .installed.
 * IsInstalled, GetInstalledInfo and UninstallAsync work only on that marker, so uninstalling
 * leaves the extracted files in place.
 */
using System.IO.Compression;
using IxvoNo.Common;

namespace IxvoNo.DataManager;

public class DataPackageManager
{
    private readonly NuGetFeedClient _feedClient;
    private readonly string _dataDir;
    private readonly string _installedDir;

    /// <summary>
    /// A null dataDir falls back to IxvoNoDataPath.DataDir, and the marker folder is the .installed
    /// subfolder of whichever directory is chosen.
    /// </summary>
    public DataPackageManager(NuGetFeedClient feedClient, string? dataDir = null)
    {
        _feedClient = feedClient;
        _dataDir = dataDir ?? IxvoNoDataPath.DataDir;
        _installedDir = Path.Combine(_dataDir, ".installed");
    }

    public IReadOnlyList<DataPackageInfo> GetAvailablePackages() => DataPackageRegistry.Packages;

    public bool IsInstalled(string packageId)
    {
        var infoPath = GetInstalledInfoPath(packageId);
        return File.Exists(infoPath);
    }

    public InstalledPackageInfo? GetInstalledInfo(string packageId)
    {
        var infoPath = GetInstalledInfoPath(packageId);
        return InstalledPackageInfo.LoadFrom(infoPath);
    }

    public IReadOnlyList<DataPackageInfo> GetRequiredPackages(string featureKey)
        => DataPackageRegistry.GetRequiredPackages(featureKey);

    public async Task<InstalledPackageInfo> InstallAsync(
        string packageId,
        IProgress<DownloadProgress>? progress = null,
        CancellationToken ct = default)
    {
        var pkg = DataPackageRegistry.GetById(packageId);
        if (pkg is null)
            throw new ArgumentException($"Unknown package: {packageId}");

        progress?.Report(new DownloadProgress(packageId, DownloadPhase.Resolving, 0, 0));

        var version = await _feedClient.GetLatestVersionAsync(packageId, ct)
                      ?? throw new InvalidOperationException($"No versions found for {packageId}");

        // The name is built from the id and version, so IxvoNo.Data.WordNet at version 1.0.0
        // downloads to IxvoNo.Data.WordNet.1.0.0.nupkg in the system temp folder.
        var tempPath = Path.Combine(Path.GetTempPath(), $"{packageId}.{version}.nupkg");
        try
        {
            await _feedClient.DownloadPackageAsync(packageId, version, tempPath, progress, ct);

            progress?.Report(new DownloadProgress(packageId, DownloadPhase.Extracting, 0, 0));
            var totalExtracted = ExtractContentFiles(tempPath, _dataDir);
            IxvoNoDataPath.Reset();

            // The marker is written only after extraction succeeds, so a download or extraction
            // that throws leaves IsInstalled returning false.
            var info = new InstalledPackageInfo(packageId, version, DateTime.UtcNow, totalExtracted);
            info.SaveTo(GetInstalledInfoPath(packageId));

            // Passing the extracted total as both counts makes Percentage 100, or 0 when nothing
            // was extracted.
            progress?.Report(new DownloadProgress(packageId, DownloadPhase.Complete, totalExtracted, totalExtracted));
            return info;
        }
        finally
        {
            // This runs on success, failure or cancellation alike, so no downloaded archive stays
            // in the temp folder.
            if (File.Exists(tempPath))
                File.Delete(tempPath);
        }
    }

    public Task UninstallAsync(string packageId)
    {
        var infoPath = GetInstalledInfoPath(packageId);
        if (File.Exists(infoPath))
            File.Delete(infoPath);
        return Task.CompletedTask;
    }

    private string GetInstalledInfoPath(string packageId)
        => Path.Combine(_installedDir, $"{packageId}.json");

    private static long ExtractContentFiles(string nupkgPath, string targetDir)
    {
        const string prefix = "contentFiles/any/any/IxvoNo.Data/";
        long totalExtracted = 0;

        var baseDir = Path.GetFullPath(string.IsNullOrEmpty(targetDir) ? "." : targetDir);
        // The trailing separator keeps the containment test below exact: with base /data, a path
        // /data2/x would pass a bare prefix check but fails against /data/.
        var basePrefix = Path.EndsInDirectorySeparator(baseDir)
            ? baseDir
            : baseDir + Path.DirectorySeparatorChar;

        using var archive = ZipFile.OpenRead(nupkgPath);
        foreach (var entry in archive.Entries)
        {
            if (!entry.FullName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                continue;

            // For an entry named contentFiles/any/any/IxvoNo.Data/wordnet/index.noun this leaves
            // wordnet/index.noun; the entry for the prefix folder itself leaves an empty string
            // and is skipped.
            var relativePath = entry.FullName[prefix.Length..];
            if (string.IsNullOrEmpty(relativePath))
                continue;

            var destPath = Path.GetFullPath(Path.Combine(baseDir, relativePath));
            // An entry whose resolved path lands outside the target directory, for example through
            // .. segments, is skipped without error and is not counted.
            if (!destPath.StartsWith(basePrefix, StringComparison.Ordinal))
                continue;

            if (entry.FullName.EndsWith('/'))
            {
                Directory.CreateDirectory(destPath);
                continue;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(destPath)!);
            entry.ExtractToFile(destPath, overwrite: true);
            // Only the uncompressed length of written files is added; directory entries and
            // skipped entries add nothing.
            totalExtracted += entry.Length;
        }

        return totalExtracted;
    }
}
