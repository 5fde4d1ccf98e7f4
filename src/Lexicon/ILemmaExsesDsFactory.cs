/*
 * Makes a LemmaExsesDs store from the path of a database file.
 */
namespace IxvoNo.Lexicon;

public interface ILemmaExsesDsFactory
{
    LemmaExsesDs CreateDs(string dbFilePath);
}
