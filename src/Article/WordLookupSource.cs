namespace IxvoNo.Article;

/// <summary>
/// Where a look-up result came from; cached records store Unknown.
/// </summary>
public enum WordLookupSource
{
    Unknown = 0,
    Cache,
    Lexicon,
    Ai
}
