namespace IxvoNo.Lexicon;

/// <summary>
/// A lexicon of lemma entities stored by their key.
/// </summary>
public interface ILemmaLexicon<TEntity> : ILiteralLexicon
{
    /// <summary>
    /// Never returns null; no match gives an empty entity.
    /// </summary>
    TEntity Lookup(string searchString);

    /// <summary>
    /// The entities found, by key; keys not found are left out.
    /// </summary>
    IReadOnlyDictionary<string, TEntity> BatchLookup(IReadOnlyList<string> keys);
}
