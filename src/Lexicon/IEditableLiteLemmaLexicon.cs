namespace IxvoNo.Lexicon;

/// <summary>
/// A lite lemma lexicon that can also be written.
/// </summary>
public interface IEditableLiteLemmaLexicon : ILiteLemmaLexicon
{
    LiteLemmaEntity CreateOrUpdate(LiteLemmaEntity entity);

    IReadOnlyList<LiteLemmaEntity> BatchCreateOrUpdate(IEnumerable<LiteLemmaEntity> entities);
}
