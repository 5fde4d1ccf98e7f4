/*
 * Answers case-insensitive stop-word lookups from a set of lowercased, trimmed lines loaded once
 * by CreateAsync. The private constructor makes that factory the only way to get an instance, and
 * every instance it returns is already loaded.
 */
#nullable enable

using System.IO;
using System.Threading.Tasks;
using IxvoNo.OpenNlp.Util;

namespace IxvoNo.Common;

public class StopWordQuerier : IStopWordQuerier
{
    private readonly HashSet<string> _stopWordSet = new();

    private StopWordQuerier()
    {
    }

    public bool IsStopWord(string word)
    {
        // A null word counts as a stop word.
        if (word == null) return true;
        var lw = word.ToLowerInvariant();
        return _stopWordSet.Contains(lw);
    }

    private async Task LoadAsync(Stream wordListStream)
    {
        _stopWordSet.Clear();
        // A null stream leaves the set empty, so no word is a stop word.
        if (wordListStream == null) return;

        using var reader = new StreamReader(wordListStream);
        while (true)
        {
            string? line = await reader.ReadLineAsync();
            if (line == null) break;
            line = line.Trim().ToLowerInvariant();
            if (line.Length > 0)
            {
                _stopWordSet.Add(line);
            }
        }
    }

    public static async Task<IStopWordQuerier> CreateAsync(Stream wordListStream)
    {
        var querier = new StopWordQuerier();
        await querier.LoadAsync(wordListStream);
        return querier;
    }
}
