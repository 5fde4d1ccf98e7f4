/*
 * Searches and enumerates an index stored as a packed array of int32 offsets, each relative to
 * ContentOffset and pointing at a stored key. Search runs a binary search that reads the key at
 * each midpoint's offset and returns the absolute offset of the match. The enumerator walks the
 * array in stored order.
 */
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon.Index;

/// <summary>
/// 二分法索引 从大到小或者从小到大顺序排列
/// int32 content_offset
/// </summary>
public class BinaryIndexReader : IndexReader
{
    public BinaryIndexReader(IndexInfo info, long contentOffset, BinaryReader reader, ILogger logger)
        : base(info, contentOffset, reader, logger)
    {
    }

    public override long Search<TKey>(TKey searchKey, IKeyOp<TKey> keyOp)
    {
        ThrowIfDisposed();

        // Returning here keeps the do-while from probing index 0 of an empty array.
        if (Info.ItemCount == 0)
            return DataSetIndexDef.NotFound;

        // Stored keys must be in ascending order under keyOp.Comparer, because a stored key that
        // compares greater moves the search left.
        var low = 0;
        var high = Info.ItemCount - 1;
        try
        {
            do
            {
                // With five items, the first probe is index 2, read at Info.Offset + 8.
                var index = low + (high - low) / 2;
                var indexOffset = Info.Offset + index * 4;
                if (indexOffset > Reader.BaseStream.Length)
                {
                    _logger.LogError("{Name}: {IndexOffset} is larger than stream length.", nameof(indexOffset), indexOffset);
                    return DataSetIndexDef.NotFound;
                }

                Reader.BaseStream.Seek(indexOffset, SeekOrigin.Begin);
                var dataOffset = ContentOffset + Reader.ReadInt32();
                if (dataOffset > Reader.BaseStream.Length)
                {
                    _logger.LogError("{Name}: {DataOffset} is larger than stream length.", nameof(dataOffset), dataOffset);
                    return DataSetIndexDef.NotFound;
                }

                Reader.BaseStream.Seek(dataOffset, SeekOrigin.Begin);
                var objKey = keyOp.Read(Reader);
                var cmpRet = keyOp.Comparer.Compare(objKey, searchKey);
                if (cmpRet > 0)
                {
                    high = index - 1;
                }
                else if (cmpRet < 0)
                {
                    low = index + 1;
                }
                else
                {
                    return dataOffset;
                }
            } while (high >= low);
        }
        catch (Exception ex)
        {
            // Any failure while reading or comparing is logged and treated as not found.
            _logger.LogError(ex, "Binary index search failed.");
        }

        return DataSetIndexDef.NotFound;
    }

    // 线性搜索
    public override IEnumerator<long> GetEnumerator()
    {
        ThrowIfDisposed();

        for (var i = 0; i < Info.ItemCount; ++i)
        {
            var indexOffset = Info.Offset + i * 4;
            Reader.BaseStream.Seek(indexOffset, SeekOrigin.Begin);
            // Yields the stored relative offset without adding ContentOffset, unlike Search.
            var dataOffset = Reader.ReadInt32();

            yield return dataOffset;
        }
    }
}
