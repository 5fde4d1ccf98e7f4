/*
 * Makes an ExsDs store from the path of a database file.
 */
namespace IxvoNo.Lexicon;

public interface IExsDsFactory
{
    ExsDs CreateDs(string dbFilePath);
}
