namespace IxvoNo.Lexicon;

/// <summary>
/// The store of example sentences (table Exses).
/// </summary>
public interface IExsDs : IDisposable
{
    int Count();
    IEnumerable<ExsEntity> FindAll();
    ExsEntity? FindByIid(long iid);
    ExsEntity? FindOneByText(string text);
    void InitTable();
    bool CreateOrUpdateAll(IEnumerable<ExsEntity> entities);
    void Vacuum();
}
