namespace IxvoNo.Lexicon.Index;

/// <summary>
/// Searches an index; enumerating it gives the entry offsets it holds.
/// </summary>
public interface IIndexReader : IEnumerable<long>, IDisposable
{
    /// <summary>
    /// The entry's absolute offset, or DataSetIndexDef.NotFound.
    /// </summary>
    long Search<TKey>(TKey searchKey, IKeyOp<TKey> keyOp) where TKey : IComparable;
}
