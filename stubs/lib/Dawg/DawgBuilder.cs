// Stands in for the DAWG library's builder (namespace IxvoNo.Dawg): collects keys and payloads
// for a Dawg<T>. Written from the callers; a sorted map does the work.

namespace IxvoNo.Dawg;

/// <summary>
/// Collects key/payload pairs; a key inserted twice keeps its last payload.
/// </summary>
public class DawgBuilder<TPayload>
{
    private readonly SortedDictionary<string, TPayload> _entries = new(StringComparer.Ordinal);

    /// <summary>Adds a key with its payload.</summary>
    public void Insert(IEnumerable<char> key, TPayload value)
    {
        _entries[Dawg<TPayload>.ToKey(key)] = value;
    }

    /// <summary>Builds a graph of the keys inserted so far; later inserts do not change it.</summary>
    public Dawg<TPayload> BuildDawg()
    {
        return new Dawg<TPayload>([.. _entries.Keys], [.. _entries.Values]);
    }
}
