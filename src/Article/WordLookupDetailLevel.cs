namespace IxvoNo.Article;

public enum WordLookupDetailLevel
{
    /// <summary>
    /// Headword and translations.
    /// </summary>
    Light = 0,

    /// <summary>
    /// Also lemma, part of speech and phonetics.
    /// </summary>
    Full
}
