/*
 * Downloads packages from a NuGet V3 feed. It reads the service index once to find the
 * PackageBaseAddress resource, caches that address, and builds flat-container URLs from it.
 * Package ids and versions are lowercased before they go into URLs. GetLatestVersionAsync and
 * DownloadPackageAsync both call GetPackageBaseAddressAsync first, so the index is fetched lazily
 * on first use.
 */
#nullable enable

using System;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace IxvoNo.DataManager;

/// <summary>
/// 從 NuGet V3 feed 下載 data package（.nupkg = 標準 ZIP 格式）。
/// </summary>
public class NuGetFeedClient
{
    private readonly HttpClient _http;
    private readonly string _serviceIndexUrl;
    private string? _packageBaseAddress;

    public NuGetFeedClient(HttpClient http, string serviceIndexUrl)
    {
        _http = http;
        _serviceIndexUrl = serviceIndexUrl.TrimEnd('/');
    }

    public async Task<string> GetPackageBaseAddressAsync(CancellationToken ct = default)
    {
        if (_packageBaseAddress != null) return _packageBaseAddress;

        // 解析 service index 找到 PackageBaseAddress
        string json = await _http.GetStringAsync(_serviceIndexUrl, ct);
        using var doc = JsonDocument.Parse(json);
        // Takes the first resource whose @type is exactly PackageBaseAddress/3.0.0. Its @id is
        // stripped of trailing slashes so paths join with a single slash.
        foreach (var resource in doc.RootElement.GetProperty("resources").EnumerateArray())
        {
            if (resource.GetProperty("@type").GetString()
                    is "PackageBaseAddress/3.0.0")
            {
                _packageBaseAddress = resource.GetProperty("@id").GetString()!.TrimEnd('/');
                return _packageBaseAddress;
            }
        }
        throw new InvalidOperationException("PackageBaseAddress/3.0.0 not found in service index");
    }

    /// <summary>解析最新版本號。</summary>
    public async Task<string?> GetLatestVersionAsync(string packageId, CancellationToken ct = default)
    {
        string baseUrl = await GetPackageBaseAddressAsync(ct);
        string id = packageId.ToLowerInvariant();
        // For example, "My.Pkg" gives "{base}/my.pkg/index.json".
        string url = $"{baseUrl}/{id}/index.json";

        var response = await _http.GetAsync(url, ct);
        // A failed status, such as for an unknown package, returns null rather than throwing.
        if (!response.IsSuccessStatusCode)
            return null;

        string json = await response.Content.ReadAsStringAsync(ct);
        using var doc = JsonDocument.Parse(json);
        var versions = doc.RootElement.GetProperty("versions");
        int count = versions.GetArrayLength();
        // The last array entry is taken as the latest version, so the result depends on the order
        // in which the feed lists versions.
        return count > 0
            ? versions[count - 1].GetString()
            : null;
    }

    /// <summary>
    /// 下載 .nupkg 檔案，輸出至本機檔案路徑。
    /// </summary>
    public async Task DownloadPackageAsync(
        string packageId, string version,
        string outputPath,
        IProgress<DownloadProgress>? progress = null,
        CancellationToken ct = default)
    {
        string baseUrl = await GetPackageBaseAddressAsync(ct);
        string id = packageId.ToLowerInvariant();
        string ver = version.ToLowerInvariant();
        // For example, "Foo" at "1.0.0-Beta" gives "{base}/foo/1.0.0-beta/foo.1.0.0-beta.nupkg".
        string url = $"{baseUrl}/{id}/{ver}/{id}.{ver}.nupkg";

        // ResponseHeadersRead returns as soon as the headers arrive, so the body is streamed to
        // disk rather than buffered whole.
        using var response = await _http.GetAsync(
            url, HttpCompletionOption.ResponseHeadersRead, ct);
        response.EnsureSuccessStatusCode();

        // The total is -1 when the server sends no Content-Length, and progress receivers get that
        // value as the total.
        long totalBytes = response.Content.Headers.ContentLength ?? -1L;
        Directory.CreateDirectory(Path.GetDirectoryName(outputPath)!);

        await using var stream = await response.Content.ReadAsStreamAsync(ct);
        await using var fileStream = new FileStream(
            outputPath, FileMode.Create, FileAccess.Write, FileShare.None, 81920, useAsync: true);

        byte[] buffer = new byte[81920];
        long bytesRead = 0;
        int read;
        while ((read = await stream.ReadAsync(buffer, ct)) > 0)
        {
            await fileStream.WriteAsync(buffer.AsMemory(0, read), ct);
            bytesRead += read;
            // Reports the running byte count after each chunk of at most 81920 bytes.
            progress?.Report(new DownloadProgress(
                packageId, DownloadPhase.Downloading, bytesRead, totalBytes));
        }
    }
}
