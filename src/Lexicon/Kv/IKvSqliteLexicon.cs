namespace IxvoNo.Lexicon.Kv;

/// <summary>
/// A key-value lexicon in SQLite: the value is the HTML shown for the key.
/// </summary>
public interface IKvSqliteLexicon : ILiteralLexicon
{
    void InitTable();

    IReadOnlyList<KvEntity> BatchCreateOrUpdate(IEnumerable<KvEntity> entities);
}
