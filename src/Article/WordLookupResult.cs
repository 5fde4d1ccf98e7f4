/*
 * Holds one word's lookup data; the computed properties read Definitions, with FirstDefinition
 * giving the first entry or null when the list is empty.
 */
namespace IxvoNo.Article;

public sealed record WordLookupResult()
{
    public string WordKey { get; init; } = string.Empty;

    public string Headword { get; init; } = string.Empty;

    public string? Lemma { get; init; }

    public string? Pos { get; init; }

    public string? Phonetic { get; init; }

    public IReadOnlyList<string> Definitions { get; init; } = [];

    public string? ReferenceId { get; init; }

    public int FrequencyRank { get; init; }

    public bool IsProperNoun { get; init; }

    public WordLookupDetailLevel DetailLevel { get; init; }

    public WordLookupSource Source { get; init; }

    public bool NeedsUpgrade { get; init; }

    public string? FirstDefinition => Definitions.FirstOrDefault();

    /// <summary>
    /// A single definition is returned unchanged, an empty list gives null rather than an empty
    /// string, and two entries "a" and "b" become "a\nb".
    /// </summary>
    public string? Definition => Definitions.Count switch
    {
        0 => null,
        1 => Definitions[0],
        _ => string.Join("\n", Definitions)
    };
}
