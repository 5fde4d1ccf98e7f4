namespace IxvoNo.Lexicon.Display;

/// <summary>
/// Aggregates display entries from multiple lexicon sources for the same search string.
/// Each LexiconDisplayEntry carries its own SourceId and source-specific labels.
/// </summary>
public sealed class CompositeDisplayResult
{
    public required string SearchString { get; init; }
    public required List<LexiconDisplayEntry> Entries { get; init; }

    /// <summary>
    /// An empty result still carries its SearchString.
    /// </summary>
    public bool IsEmpty => Entries.Count == 0;
}
