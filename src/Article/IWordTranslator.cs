namespace IxvoNo.Article;

/// <summary>
/// Translates a batch of words, with their lemma, part of speech and IPA unless the options turn
/// them off.
/// </summary>
public interface IWordTranslator
{
    string ComputeHash(string key);

    Task<MlWord[]> TranslateAsync(IEnumerable<string> words, CancellationToken ct);

    Task<string> TranslateToJsonAsync(IEnumerable<string> words, bool formatOutput, CancellationToken ct);
}
