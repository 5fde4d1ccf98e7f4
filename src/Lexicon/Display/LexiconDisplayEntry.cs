namespace IxvoNo.Lexicon.Display;

/// <summary>
/// A display entry for a single headword from any lexicon source.
/// Carries source identity plus an ordered tree of display blocks.
/// </summary>
public sealed class LexiconDisplayEntry
{
    /// <summary>
    /// Carries source identity and language tags; the HTML renderer writes SourceId and both tags
    /// onto the article element.
    /// </summary>
    public required string HeadWord { get; init; }
    public required string SourceId { get; init; }
    public required string SourceName { get; init; }
    public required string FromLangTag { get; init; }
    public required string ToLangTag { get; init; }
    /// <summary>Opaque source-specific data for structured output alongside HTML.</summary>
    public Dictionary<string, string>? Metadata { get; init; }
    /// <summary>
    /// Rendered in list order as direct children of the article element.
    /// </summary>
    public required List<DisplayBlock> Blocks { get; init; }
    public List<DisplayAction>? Actions { get; init; }
}
