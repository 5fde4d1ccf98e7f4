/*
 * Picks the index writer from the configured type string, either binary or dawg.
 */
namespace IxvoNo.Lexicon.Index;

public class IndexWriterFactory : IIndexWriterFactory
{
    public IIndexWriter CreateIndexWriter(IndexInfo indexInfo)
    {
        if (indexInfo.Config.Type == IndexType.Binary)
        {
            return new BinaryIndexWriter(indexInfo);
        }

        if (indexInfo.Config.Type == IndexType.Dawg)
        {
            return new DawgIndexWriter(indexInfo);
        }

        // Any other type, including null, throws; the match is case-sensitive.
        throw new Exception($"Index type '{indexInfo.Config.Type}' not supported");
    }
}
