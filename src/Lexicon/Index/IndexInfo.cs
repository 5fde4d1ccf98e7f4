/*
 * Holds one index's start offset, byte size, item count and settings.
 */
namespace IxvoNo.Lexicon.Index;

public class IndexInfo
{
    public long Offset { get; set; }

    public long Size { get; set; }

    public IndexConfig Config { get; set; } = new IndexConfig();

    public int ItemCount { get; set; }
}
