/*
 * Base class for index writers. Each subclass writes keyed entry offsets to the stream and fills
 * in the IndexInfo given at construction.
 */
namespace IxvoNo.Lexicon.Index;
 
public abstract class IndexWriter : IIndexWriter
{
    public IndexWriter(IndexInfo info)
    {
        Info = info;
    }

    public IndexInfo Info { get; }

    public abstract void WriteIndex<TIndexKey>(BinaryWriter writer,
        IEnumerable<KeyValuePair<TIndexKey, int>> entryOffsets,
        IKeyOp<TIndexKey> indexKeyOp);
}
