namespace IxvoNo.Lexicon;

/// <summary>
/// A lite lemma lexicon: look-ups by key, id, ref id and row id, with English morphology.
/// </summary>
public interface ILiteLemmaLexicon : ILemmaLexicon<LiteLemmaEntity>
{
    IReadOnlyList<LiteLemmaEntity> LookupByRefId(string refId);

    LiteLemmaEntity LookupById(string id);

    LiteLemmaEntity LookupByIid(long iid);

    /// <summary>
    /// The entities found for the ids, by their id.
    /// </summary>
    IReadOnlyDictionary<string, LiteLemmaEntity> BatchLookupIds(IReadOnlyList<string> ids);

    /// <summary>
    /// Looks the word up as it is, then its base forms.
    /// </summary>
    LiteLemmaEntity LookupWithMorph(string word);

    /// <summary>
    /// Up to limit random headwords whose frequency rank is from 1 to maxFreqRank.
    /// </summary>
    IReadOnlyList<LiteLemmaEntity> SampleByMaxFreqRank(int maxFreqRank, int limit);
}
