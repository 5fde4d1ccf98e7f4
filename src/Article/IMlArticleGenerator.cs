namespace IxvoNo.Article;

/// <summary>
/// Writes a short multilingual article that uses the given words.
/// </summary>
public interface IMlArticleGenerator
{
    string ComputeHash(string key);

    /// <summary>
    /// Streams the article in line mode, passing the growing article to <paramref name="updateAction"/>.
    /// </summary>
    Task GenerateAsync(IEnumerable<string> words, Action<MlArticle> updateAction, CancellationToken ct);

    Task<MlArticle?> GenerateAsync(IEnumerable<string> words);

    Task<string> GenerateToJsonAsync(IEnumerable<string> words, bool formatOutput);

    MlArticle? DeserializeJson(string json);

    Task<WordArticleWrap?> TranslateToArticleWrapAsync(IEnumerable<string> words);
}
