/*
 * Writes one data set of a lexicon through a BinaryWriter.
 */
namespace IxvoNo.Lexicon;

public interface IDatasetWriter
{
    void WriteDataSet(BinaryWriter writer);
}
