namespace IxvoNo.Lexicon.Index;

public interface IIndexWriter
{
    IndexInfo Info { get; }

    void WriteIndex<TIndexKey>(BinaryWriter writer,
        IEnumerable<KeyValuePair<TIndexKey, int>> entryOffsets,
        IKeyOp<TIndexKey> indexKeyOp);
}
