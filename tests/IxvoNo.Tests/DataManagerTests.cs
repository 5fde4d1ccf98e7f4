/*
 * Runs DataPackageManager against a local NuGet feed served in-process. The constructor maps a
 * temp feed folder onto the server and starts it, and each test writes .nupkg zip files into that
 * folder before installing. Installs extract into a temp data folder and record a marker under
 * .installed; the tests cover the catalogue, installing, failed installs and uninstalling. The
 * install test changes IXVONO_DATA_DIR and resets IxvoNoDataPath, restoring both in finally, which
 * is why the class shares the DataDir collection.
 */
using System.IO.Compression;
using System.Text;
using IxvoNo.Common;
using IxvoNo.DataManager;
using IxvoNo.StandIn;
using Xunit;

namespace IxvoNo.Tests;

/// <summary>
/// Installs from the stand-in NuGet feed, started in-process on a free port. InstallAsync resets
/// IxvoNoDataPath, so these tests share the DataDir collection.
/// </summary>
[Collection("DataDir")]
public sealed class DataManagerTests : IDisposable
{
    /// <summary>
    /// Only zip entries under this prefix count as data; the install test checks that entries
    /// elsewhere are not extracted.
    /// </summary>
    private const string Content = "contentFiles/any/any/IxvoNo.Data/";
    private readonly TempDir _feed = new();
    private readonly TempDir _root = new();
    private readonly StandInServer _server = new();
    /// <summary>
    /// Each request to the local server is limited to ten seconds.
    /// </summary>
    private readonly HttpClient _http = new() { Timeout = TimeSpan.FromSeconds(10) };

    public DataManagerTests()
    {
        // Maps the feed folder onto the server and then starts it; Manager reads the feed index at
        // BaseUrl plus /nuget/index.json.
        DataFeed.Map(_server, _feed.Path);
        _server.Start();
    }

    public void Dispose()
    {
        _http.Dispose();
        _server.Dispose();
        _feed.Dispose();
        _root.Dispose();
    }

    private string DataDir => Path.Combine(_root.Path, "data");

    /// <summary>
    /// A null dataDir makes the manager use IxvoNoDataPath's folder, as the install test relies on.
    /// </summary>
    private DataPackageManager Manager(string? dataDir) =>
        new(new NuGetFeedClient(_http, _server.BaseUrl + "/nuget/index.json"), dataDir);

    private void Nupkg(string id, string version, params (string Name, string Text)[] entries)
    {
        // The file name follows the {id}.{version}.nupkg pattern, and each entry holds the given
        // text as UTF-8.
        using var zip = ZipFile.Open(Path.Combine(_feed.Path, $"{id}.{version}.nupkg"), ZipArchiveMode.Create);
        foreach (var (name, text) in entries)
        {
            using var s = zip.CreateEntry(name).Open();
            s.Write(Encoding.UTF8.GetBytes(text));
        }
    }

    private void WordNetVersions()
    {
        // Two versions of one package: 1.10.0 has to win over 1.2.0 by numeric comparison, since
        // as plain strings "1.10.0" sorts before "1.2.0".
        Nupkg("IxvoNo.Data.WordNet", "1.2.0", (Content + "WordNet3/index.noun", "old"));
        // The newer package mixes a nuspec, one data file, an empty-folder entry, an entry that
        // climbs out with ../, and a file outside contentFiles.
        Nupkg("IxvoNo.Data.WordNet", "1.10.0",
            ("IxvoNo.Data.WordNet.nuspec", "<package/>"),
            (Content + "WordNet3/index.noun", "noun index"),
            (Content + "WordNet3/empty/", ""),
            (Content + "../escaped.txt", "outside"),
            ("lib/readme.txt", "not data"));
    }

    private sealed class Collect : IProgress<DownloadProgress>
    {
        public List<DownloadProgress> Reports { get; } = [];
        public void Report(DownloadProgress value) => Reports.Add(value);
    }

    [Fact]
    public void Catalogue_ListsPackagesAndMapsFeatures()
    {
        var manager = Manager(DataDir);
        var all = manager.GetAvailablePackages();

        // GetById ignores case and returns the same catalogue instance that GetAvailablePackages
        // lists.
        Assert.Same(all.Single(p => p.PackageId == "IxvoNo.Data.Omw.Fra"), DataPackageRegistry.GetById("ixvono.data.omw.fra"));

        // Every feature key leads to exactly the one package it names.
        foreach (var (feature, id) in DataPackageRegistry.FeaturePackageMap)
            Assert.Equal(id, Assert.Single(manager.GetRequiredPackages(feature)).PackageId);
        // Two features share one package and get the same instance back.
        Assert.Same(manager.GetRequiredPackages("pos-tagging")[0], manager.GetRequiredPackages("sentence-detection")[0]);
        // Feature keys are case-sensitive, and an unknown key gives an empty list rather than
        // throwing.
        Assert.Empty(manager.GetRequiredPackages("POS-TAGGING"));
        Assert.Empty(manager.GetRequiredPackages("no-such-feature"));
    }

    [Fact]
    public async Task InstallAsync_ExtractsTheLatestVersionIntoTheDataFolder()
    {
        WordNetVersions();
        Directory.CreateDirectory(DataDir);
        // The old value is saved for the finally block; Reset makes IxvoNoDataPath read the
        // variable again.
        var saved = Environment.GetEnvironmentVariable("IXVONO_DATA_DIR");
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", DataDir);
        IxvoNoDataPath.Reset();
        try
        {
            // Without a data folder the manager takes IxvoNoDataPath's.
            var manager = Manager(null);
            var progress = new Collect();

            var info = await manager.InstallAsync("IxvoNo.Data.WordNet", progress);

            // SizeBytes 10 is the length of "noun index", the only file extracted.
            Assert.Equal(("IxvoNo.Data.WordNet", "1.10.0", 10L), (info.PackageId, info.Version, info.SizeBytes));
            Assert.Equal("noun index", File.ReadAllText(Path.Combine(DataDir, "WordNet3", "index.noun")));
            Assert.True(Directory.Exists(Path.Combine(DataDir, "WordNet3", "empty")));
            // Only the data folder's entries, and none that climbs out of it.
            Assert.False(File.Exists(Path.Combine(_root.Path, "escaped.txt")));
            // index.noun is the only file extracted outside the .installed marker folder.
            Assert.Equal(["index.noun"], Directory.GetFiles(DataDir, "*", SearchOption.AllDirectories)
                .Where(f => !f.Contains(".installed")).Select(Path.GetFileName));
            Assert.True(File.Exists(Path.Combine(DataDir, ".installed", "IxvoNo.Data.WordNet.json")));
            // The downloaded package is not left behind in the temp folder.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "IxvoNo.Data.WordNet.1.10.0.nupkg")));

            Assert.True(manager.IsInstalled("IxvoNo.Data.WordNet"));
            Assert.Equal(info, manager.GetInstalledInfo("IxvoNo.Data.WordNet"));
            Assert.False(manager.IsInstalled("IxvoNo.Data.Webster"));
            Assert.Null(manager.GetInstalledInfo("IxvoNo.Data.Webster"));

            // The four phases appear in this order, with no others.
            Assert.Equal([DownloadPhase.Resolving, DownloadPhase.Downloading, DownloadPhase.Extracting, DownloadPhase.Complete],
                progress.Reports.Select(r => r.Phase).Distinct());
            var lastDownload = progress.Reports.Last(r => r.Phase == DownloadPhase.Downloading);
            // The last download report's TotalBytes equals the package file's size, and its
            // percentage reaches 100.
            Assert.Equal(new FileInfo(Path.Combine(_feed.Path, "IxvoNo.Data.WordNet.1.10.0.nupkg")).Length, lastDownload.TotalBytes);
            Assert.Equal(100, lastDownload.Percentage);
        }
        finally
        {
            Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", saved);
            IxvoNoDataPath.Reset();
        }
    }

    [Fact]
    public async Task InstallAsync_FailsForAnUnknownIdAndAPackageTheFeedLacks()
    {
        WordNetVersions();
        var manager = Manager(DataDir);

        // An id missing from the catalogue throws ArgumentException; an id that is catalogued but
        // absent from the feed throws InvalidOperationException and leaves nothing marked
        // installed.
        await Assert.ThrowsAsync<ArgumentException>(() => manager.InstallAsync("IxvoNo.Data.NoSuchThing"));
        await Assert.ThrowsAsync<InvalidOperationException>(() => manager.InstallAsync("IxvoNo.Data.Webster"));
        Assert.False(manager.IsInstalled("IxvoNo.Data.Webster"));
    }

    [Fact]
    public async Task UninstallAsync_RemovesTheMarkerAndKeepsTheFiles()
    {
        WordNetVersions();
        var manager = Manager(DataDir);
        await manager.InstallAsync("IxvoNo.Data.WordNet");

        // Uninstalling removes only the marker: the package no longer counts as installed, but its
        // extracted files stay.
        await manager.UninstallAsync("IxvoNo.Data.WordNet");

        Assert.False(manager.IsInstalled("IxvoNo.Data.WordNet"));
        Assert.Null(manager.GetInstalledInfo("IxvoNo.Data.WordNet"));
        Assert.True(File.Exists(Path.Combine(DataDir, "WordNet3", "index.noun")));
    }
}
