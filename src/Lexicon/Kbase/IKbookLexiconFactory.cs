/*
 * Opens a Kbook lexicon reader from a stream or a file path.
 */
namespace IxvoNo.Lexicon.Kbase;

public interface IKbookLexiconFactory
{
    IKbookLexiconReader OpenLexicon(Stream lexiconStream, bool useMemStream);

    IKbookLexiconReader OpenLexicon(string lexiconFilePath, bool useMemStream);
}
