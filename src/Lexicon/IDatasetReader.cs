namespace IxvoNo.Lexicon;

/// <summary>
/// Finds a data set's entries through its indexes. A pair whose entry is null means not found.
/// </summary>
public interface IDatasetReader<TId, TContent>
{
    IEnumerable<KeyValuePair<TId, IDataSetEntry<TId, TContent>>> FindAll();

    /// <summary>
    /// Searches the named index, or the primary index when indexName is null.
    /// </summary>
    KeyValuePair<TId, IDataSetEntry<TId, TContent>> FindByIndexKey<TKey>(TKey indexKey, ValueOp<TKey, TContent> valueOp, string indexName = null)
        where TKey : IComparable;
}
