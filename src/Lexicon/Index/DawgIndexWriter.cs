/*
 * Builds a DAWG that maps string keys to int offsets and saves it at the writer's current
 * position. It records the start, the entry count and the bytes written in Info.
 */
namespace IxvoNo.Lexicon.Index;

/// <summary>
/// 最小池特里树 搜索比较耗时
/// </summary>
public class DawgIndexWriter : IndexWriter
{
    public DawgIndexWriter(IndexInfo info) : base(info)
    {
    }

    public override void WriteIndex<TIndexKey>(BinaryWriter writer,
        IEnumerable<KeyValuePair<TIndexKey, int>> entryOffsets,
        IKeyOp<TIndexKey> indexKeyOp)
    {
        Info.Offset = writer.BaseStream.Position;

        var dictBuilder = new Dawg.DawgBuilder<int>();
        var count = 0;
        foreach (var entryOffset in entryOffsets)
        {
            var strKey = indexKeyOp.GetStringKey(entryOffset.Key).ToLowerInvariant();
            // An offset of 0 is saved as -1 because DawgIndexReader reads 0 as a missing key.
            var keyValue = entryOffset.Value == 0 ? -1 : entryOffset.Value;
            dictBuilder.Insert(strKey.ToCharArray(), keyValue);
            count++;
        }

        var dict = dictBuilder.BuildDawg();
        dict.SaveTo(writer);
        Info.ItemCount = count;
        Info.Size = writer.BaseStream.Position - Info.Offset;
    }
}
