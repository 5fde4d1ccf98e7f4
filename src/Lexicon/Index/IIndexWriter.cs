/*
 * Writes an index of entry offsets by key, using the key type's operations.
 */
namespace IxvoNo.Lexicon.Index;

public interface IIndexWriter
{
    void WriteIndex<TIndexKey>(BinaryWriter writer,
        IEnumerable<KeyValuePair<TIndexKey, int>> entryOffsets,
        IKeyOp<TIndexKey> indexKeyOp);
}
