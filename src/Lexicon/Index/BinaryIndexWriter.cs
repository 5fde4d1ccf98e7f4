/*
 * Writes a binary index by sorting the entry offsets by key with the key op's comparer and storing
 * them as consecutive int32 values. It then records the start, the count and a size of four bytes
 * per item in Info.
 */
namespace IxvoNo.Lexicon.Index;

public class BinaryIndexWriter : IndexWriter
{
    public BinaryIndexWriter(IndexInfo info) : base(info)
    {
    }

    public override void WriteIndex<TIndexKey>(BinaryWriter writer,
        IEnumerable<KeyValuePair<TIndexKey, int>> entryOffsets,
        IKeyOp<TIndexKey> indexKeyOp)
    {
        // 排序
        var sortedEntryKvs = entryOffsets.OrderBy(s => s.Key, indexKeyOp.Comparer);

        Info.Offset = writer.BaseStream.Position;

        var count = 0;
        foreach (var entryKv in sortedEntryKvs)
        {
            writer.Write(entryKv.Value);
            count++;
        }

        Info.ItemCount = count;
        Info.Size = Info.ItemCount * 4;
    }
}
