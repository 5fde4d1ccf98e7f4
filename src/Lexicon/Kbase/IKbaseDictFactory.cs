/*
 * Opens a Kbase dictionary reader from a stream or a file path.
 */
namespace IxvoNo.Lexicon.Kbase;

public interface IKbaseDictFactory
{
    IKbaseDictReader OpenLexicon(Stream lexiconStream, bool useMemStream);

    IKbaseDictReader OpenLexicon(string lexiconFilePath, bool useMemStream);
}
