namespace IxvoNo.Lexicon;

/// <summary>
/// The store of example ids by lemma (table LemmaExses).
/// </summary>
public interface ILemmaExsesDs : IDisposable
{
    int Count();
    IEnumerable<LemmaExsesEntity> FindAll();
    LemmaExsesEntity? FindOneByLemma(string lemma);
    void InitTable();
    bool CreateOrUpdateAll(IEnumerable<LemmaExsesEntity> entities);
    void Vacuum();
}
