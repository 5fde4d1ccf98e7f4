namespace IxvoNo.Lexicon;

/// <summary>
/// Writes a lexicon from its header builder.
/// </summary>
public interface ILexiconWriter
{
    LexiconHeader.Builder? HeaderBuilder { get; set; }

    void CreateLexiconFile(string lexiconFilePath);

    void WriteLexiconStream(Stream lexiconStream);
}
