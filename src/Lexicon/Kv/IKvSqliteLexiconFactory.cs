/*
 * Opens a key-value SQLite lexicon from the path of its file.
 */
namespace IxvoNo.Lexicon.Kv;

public interface IKvSqliteLexiconFactory
{
    IKvSqliteLexicon OpenLexicon(string lexiconFilePath);
}
