namespace IxvoNo.Lexicon;

/// <summary>
/// A lite lemma lexicon layered over a main, a cache (ex) and a user lexicon.
/// </summary>
public interface IExLiteLemmaLexicon : IEditableLiteLemmaLexicon
{
    bool IsDisposed { get; }

    LiteLemmaEntity CreateOrUpdateInCacheDict(LiteLemmaEntity entity);

    LiteLemmaEntity CreateOrUpdateInUserDict(LiteLemmaEntity entity);

    IReadOnlyList<LiteLemmaEntity> BatchCreateOrUpdateInCacheDict(IEnumerable<LiteLemmaEntity> entities);

    IReadOnlyList<LiteLemmaEntity> BatchCreateOrUpdateInUserDict(IEnumerable<LiteLemmaEntity> entities);
}
