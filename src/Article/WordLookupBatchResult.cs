/*
 * Holds per-word lookup results plus two word lists. The default results dictionary compares keys
 * ignoring case, and every collection defaults to empty.
 */
namespace IxvoNo.Article;

public sealed record WordLookupBatchResult
{
    public IReadOnlyDictionary<string, WordLookupResult> Results { get; init; } = new Dictionary<string, WordLookupResult>(StringComparer.OrdinalIgnoreCase);

    public IReadOnlyList<string> MissingWords { get; init; } = Array.Empty<string>();

    public IReadOnlyList<string> UpgradeRequiredWords { get; init; } = Array.Empty<string>();
}
