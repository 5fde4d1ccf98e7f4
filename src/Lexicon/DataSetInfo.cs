/*
 * Describes where a written data set sits in the stream: its content range, its item count, its
 * config and its indexes. Outside code cannot construct it or change its properties, so it is made
 * through Builder, whose Build validates the fields first. The data set writer fills the builder's
 * offsets, sizes and count while writing. The reader uses ContentOffset, Config and IndexInfos to
 * open indexes and locate entries.
 */
using IxvoNo.Internal.Extensions;
using IxvoNo.Lexicon.Index;
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon;

public class DataSetInfo
{
    public DataSetConfig Config { get; private set; } = new();

    private DataSetInfo()
    {
    }

    public IReadOnlyDictionary<string, IndexInfo> IndexInfos { get; private set; }

    public string Encoding { get; private set; }

    public long Offset { get; private set; }
    public long Size { get; private set; }

    public int ItemCount { get; private set; }
    public long ContentOffset { get; private set; }

    public long ContentSize { get; private set; }

    /// <summary>
    /// Derived from IndexInfos, so kept out of JSON output.
    /// </summary>
    [JsonIgnore]
    public bool HasBinaryIndex => HasIndexType(IndexType.Binary);

    [JsonIgnore]
    public bool HasDawgIndex => HasIndexType(IndexType.Dawg);

    /// <summary>
    /// Matches index types by case-insensitive ordinal comparison. With no IndexInfos the answer is
    /// false.
    /// </summary>
    public bool HasIndexType(string indexType)
    {
        if (IndexInfos == null)
            return false;
        return IndexInfos.Any(entry => entry.Value.Config.Type.EqualsOrdinalIgnoreCase(indexType));
    }

    public class Builder
    {
        public Dictionary<string, IndexInfo> IndexInfos { get; set; } = new();
        public string Encoding { get; set; } = LexiconDef.Utf8;
        public long Offset { get; set; }
        public long Size { get; set; }

        public int ItemCount { get; set; }
        public long ContentOffset { get; set; }
        public long ContentSize { get; set; }

        public DataSetConfig Config { get; set; } = new DataSetConfig();

        public DataSetInfo Build()
        {
            Check();
            return new DataSetInfo
            {
                Config= Config,
                IndexInfos = IndexInfos,
                Encoding = Encoding,
                Offset = Offset,
                Size = Size,
                ItemCount = ItemCount,
                ContentOffset = ContentOffset,
                ContentSize = ContentSize
            };
        }

        /// <summary>
        /// Each failure throws ArgumentException carrying only the field name. Offset must be
        /// positive, Size only nonzero, and ItemCount non-negative. ContentOffset and ContentSize
        /// are checked only when ItemCount is above zero, so an empty set may leave them at zero.
        /// </summary>
        private void Check()
        {
            if (Config == null)
            {
                throw new ArgumentException(nameof(Config));
            }

            if (IndexInfos == null)
            {
                throw new ArgumentException(nameof(IndexInfos));
            }

            if (Offset <= 0)
            {
                throw new ArgumentException(nameof(Offset));
            }

            if (Size == 0)
            {
                throw new ArgumentException(nameof(Size));
            }

            if (ItemCount < 0)
            {
                throw new ArgumentException(nameof(ItemCount));
            }

            if (ItemCount > 0 && ContentOffset < 0)
            {
                throw new ArgumentException(nameof(ContentOffset));
            }

            if (ItemCount > 0 && ContentSize <= 0)
            {
                throw new ArgumentException(nameof(ContentSize));
            }
        }
    }
}
