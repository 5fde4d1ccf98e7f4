/*
 * Finds entry offsets through a DAWG keyed by string. The DAWG is loaded from Info.Offset on first
 * use and kept for later calls. A looked-up value of 0 means the key is absent, and -1 stands for
 * a real offset of 0.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Lexicon.Index;

/// <summary>
/// DAWG 搜索比较耗时
/// </summary>
public class DawgIndexReader : IndexReader
{
    /// <summary>
    /// Loaded lazily on the first Search or enumeration.
    /// </summary>
    private Dawg.Dawg<int>? _dawg;

    public DawgIndexReader(IndexInfo info,
        long contentOffset, BinaryReader reader,
        ILogger logger) : base(info, contentOffset, reader, logger)
    {
    }

    private Dawg.Dawg<int> LoadDawg()
    {
        if (_dawg == null)
        {
            Reader.BaseStream.Seek(Info.Offset, SeekOrigin.Begin);
            _dawg = Dawg.Dawg<int>.Load(Reader);
        }
        return _dawg;
    }

    public override long Search<TKey>(TKey searchKey, IKeyOp<TKey> keyOp)
    {
        LoadDawg();

        // The writer stored its keys lower-cased, so this string key must already be in that form
        // to match.
        var strSearchKey = keyOp.GetStringKey(searchKey);
        var dataOffset = _dawg[strSearchKey.ToCharArray()];
        if (dataOffset == 0)
            return DataSetIndexDef.NotFound;

        if (dataOffset == -1)
            dataOffset = 0;

        // Offsets at or past the end of the stream are logged and rejected. For example, a stored
        // -1 becomes 0 and returns ContentOffset itself.
        if (dataOffset < 0 || dataOffset + ContentOffset >= Reader.BaseStream.Length)
        {
            _logger.LogError("{Name}: {DataOffset} is out of range.", nameof(dataOffset), dataOffset);
            return DataSetIndexDef.NotFound;
        }

        return dataOffset + ContentOffset;
    }

    // 线性搜索
    public override IEnumerator<long> GetEnumerator()
    {
        // The writer stores a real offset of 0 as -1, as Search maps back.
        foreach (var entry in LoadDawg())
        {
            yield return entry.Value == -1 ? 0 : entry.Value;
        }
    }
}
