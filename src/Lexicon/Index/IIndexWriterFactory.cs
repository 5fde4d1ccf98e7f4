/*
 * Makes the index writer that fits the given index info.
 */
namespace IxvoNo.Lexicon.Index;

public interface IIndexWriterFactory
{
    IIndexWriter CreateIndexWriter(IndexInfo indexInfo);
}
