/*
 * Describes an examples lexicon: id, name, language pair, category and item count.
 */
namespace IxvoNo.Lexicon;

public interface IExsLexiconInfo
{
    string Id { get; }
    string Name { get; }
    string FromLangTag { get; }
    string ToLangTag { get; }
    ExsCategory Category { get; }
    int ItemCount { get; }
}
