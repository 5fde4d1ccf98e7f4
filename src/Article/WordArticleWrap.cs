namespace IxvoNo.Article;

public class WordArticleWrap
{
    public MlArticle WordArticle { get; set; } = null!;

    /// <summary>
    /// Original source words of the word article.
    /// <br />
    /// Return empty if they are same as the words in the word article; otherwise, return their lemmas.
    /// </summary>
    public IReadOnlyList<string> SourceWords { get; set; } = null!;
}
