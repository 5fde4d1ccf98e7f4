namespace IxvoNo.Lexicon;

/// <summary>
/// Writes a lexicon to a file or a stream.
/// </summary>
public interface ILexiconWriter
{
    void CreateLexiconFile(string lexiconFilePath);

    void WriteLexiconStream(Stream lexiconStream);
}
