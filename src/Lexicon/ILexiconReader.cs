namespace IxvoNo.Lexicon;

/// <summary>
/// Reads a lexicon file: its header, then its data sets by name.
/// </summary>
public interface ILexiconReader : IDisposable
{
    LexiconHeader LexiconHeader { get; }

    bool IsOpen { get; }

    /// <summary>
    /// Null for an unknown data set name.
    /// </summary>
    IDatasetReader<TId, TContent> GetDataSet<TId, TContent>(string dataSetName) where TId : IComparable;
}
