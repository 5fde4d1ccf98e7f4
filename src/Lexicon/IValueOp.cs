namespace IxvoNo.Lexicon;

/// <summary>
/// Reads and writes one data set entry: key, links and contents.
/// </summary>
public interface IValueOp<TKey, TContent>
{
    IKeyOp<TKey> KeyOp { get; }

    IDataSetEntry<TKey, TContent> Read(BinaryReader reader, long contentOffset, bool supportLink);

    void Write(BinaryWriter writer, TKey key, IDataSetEntry<TKey, TContent> value, bool supportLink, IDictionary<TKey, int> keyOffsets);
}
