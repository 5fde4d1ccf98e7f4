namespace IxvoNo.Translation;

/// <summary>
/// Keeps sentence translations across sessions, keyed by content, sentence id and language pair.
/// </summary>
public interface ITranslationCache
{
    /// <summary>
    /// The stored translations of the given sentences, by sentence id.
    /// </summary>
    Task<IReadOnlyDictionary<string, string>> LoadAsync(string contentId, IReadOnlyList<string> sentenceIds, string sourceLang, string targetLang, CancellationToken ct = default);

    Task SaveAsync(string contentId, string sentenceId, string sourceLang, string targetLang, string translation, CancellationToken ct = default);

    Task InvalidateAsync(string contentId, IReadOnlyList<string> sentenceIds, string sourceLang, string targetLang, CancellationToken ct = default);

    Task InvalidateAllAsync(string contentId, string sourceLang, string targetLang, CancellationToken ct = default);
}
