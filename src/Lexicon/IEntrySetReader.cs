namespace IxvoNo.Lexicon;

public interface IEntrySetReader<TId, TContent>
{
    /// <summary>
    /// Every entry of the data set whose contents start at contentOffset.
    /// </summary>
    IEnumerable<KeyValuePair<TId, IDataSetEntry<TId, TContent>>> GetEntries(long contentOffset);
}
