namespace IxvoNo.Article;

/// <summary>
/// Stores word look-up results per provider, model and language pair.
/// </summary>
public interface IWordLookupCache
{
    /// <summary>
    /// Returns every stored record of the words, one per detail level.
    /// </summary>
    Task<IReadOnlyList<WordLookupCacheRecord>> LoadAsync(
        IReadOnlyList<string> words,
        string sourceLang,
        string targetLang,
        string providerId,
        string model,
        CancellationToken ct = default);

    Task SaveAsync(IEnumerable<WordLookupCacheRecord> records, CancellationToken ct = default);
}
