namespace IxvoNo.Article;

/// <summary>
/// Translates an article into one or more languages, sentence by sentence.
/// </summary>
public interface IMlTranslator
{
    string ComputeHash(string key);

    /// <summary>
    /// Streams the translation in line mode, passing the growing article to
    /// <paramref name="updateAction"/>; a given <paramref name="article"/> is resumed.
    /// </summary>
    Task TranslateAsync(string plainText, string title, MlArticle? article, Action<MlArticle> updateAction, CancellationToken ct);

    Task<MlArticle?> TranslateAsync(string plainText, string title);

    Task<string> TranslateToJsonAsync(string plainText, string title, bool formatOutput);

    MlArticle? DeserializeJson(string json);

    Task<WordArticleWrap?> TranslateToArticleWrapAsync(string plainText, string title);
}
