// Stands in for a NuGet V3 feed (service index and PackageBaseAddress/3.0.0) serving the
// IxvoNo.Data.* data packages, which no registry here holds. Every answer is computed from a
// folder of {id}.{version}.nupkg files, read again at each request.

namespace IxvoNo.StandIn;

public static class DataFeed
{
    private const string PathPrefix = "/nuget/";

    /// <summary>
    /// Serves the .nupkg files of folder: the service index at "/nuget/index.json", the package
    /// base address at "/nuget/flat/".
    /// </summary>
    public static void Map(StandInServer server, string folder)
    {
        server.Map(PathPrefix, (context, subPath) =>
        {
            if (subPath == "index.json")
            {
                var authority = context.Request.Url!.GetLeftPart(UriPartial.Authority);
                return StandInServer.SendJsonAsync(context, new
                {
                    resources = new[] { new Dictionary<string, string>
                    {
                        ["@id"] = $"{authority}{PathPrefix}flat/",
                        ["@type"] = "PackageBaseAddress/3.0.0",
                    } },
                });
            }
            if (subPath.StartsWith("flat/", StringComparison.Ordinal))
                return ServeFlat(context, folder, subPath["flat/".Length..].Split('/'));
            return StandInServer.SendTextAsync(context, 404, "text/plain", "not found");
        });
    }

    /// <summary>
    /// "{id}/index.json" lists the versions, ascending; "{id}/{ver}/{id}.{ver}.nupkg" is the file.
    /// </summary>
    private static Task ServeFlat(System.Net.HttpListenerContext context, string folder, string[] parts)
    {
        var packages = Scan(folder).Where(p => p.Id == parts[0]).ToList();
        if (parts.Length == 2 && parts[1] == "index.json" && packages.Count > 0)
        {
            var versions = packages.Select(p => p.Version).Order(VersionComparer.Instance).ToArray();
            return StandInServer.SendJsonAsync(context, new { versions });
        }
        if (parts.Length == 3)
        {
            var match = packages.FirstOrDefault(p => p.Version == parts[1] && $"{p.Id}.{p.Version}.nupkg" == parts[2]);
            if (match.Path != null)
                return StandInServer.SendBytesAsync(context, 200, "application/octet-stream", File.ReadAllBytes(match.Path));
        }
        return StandInServer.SendTextAsync(context, 404, "text/plain", "not found");
    }

    /// <summary>
    /// The packages in folder, ids and versions lower-cased. The version starts at the first
    /// dot-separated part of the name made only of digits ("IxvoNo.Data.WordNet.3.0.1").
    /// </summary>
    private static IEnumerable<(string Id, string Version, string Path)> Scan(string folder)
    {
        foreach (var path in Directory.EnumerateFiles(folder, "*.nupkg"))
        {
            var parts = System.IO.Path.GetFileNameWithoutExtension(path).ToLowerInvariant().Split('.');
            var at = Array.FindIndex(parts, 1, p => p.Length > 0 && p.All(char.IsAsciiDigit));
            if (at > 0)
                yield return (string.Join('.', parts[..at]), string.Join('.', parts[at..]), path);
        }
    }

    /// <summary>
    /// Orders versions by their numeric parts, then a release after its pre-releases
    /// ("1.0.0-beta" &lt; "1.0.0" &lt; "1.10.0").
    /// </summary>
    private sealed class VersionComparer : IComparer<string>
    {
        public static readonly VersionComparer Instance = new();

        public int Compare(string x, string y)
        {
            var (xNums, xPre) = Split(x);
            var (yNums, yPre) = Split(y);
            for (var i = 0; i < Math.Max(xNums.Length, yNums.Length); i++)
            {
                var c = (i < xNums.Length ? xNums[i] : 0).CompareTo(i < yNums.Length ? yNums[i] : 0);
                if (c != 0)
                    return c;
            }
            if (xPre == null || yPre == null)
                return (xPre == null).CompareTo(yPre == null);
            return string.CompareOrdinal(xPre, yPre);
        }

        private static (long[] Numbers, string PreRelease) Split(string version)
        {
            var core = version.Split('+')[0];
            var dash = core.IndexOf('-');
            var numbers = (dash < 0 ? core : core[..dash]).Split('.')
                .Select(n => long.TryParse(n, out var v) ? v : 0).ToArray();
            return (numbers, dash < 0 ? null : core[(dash + 1)..]);
        }
    }
}
