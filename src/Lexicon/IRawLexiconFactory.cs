/*
 * Opens a raw lexicon by uid for a language and the user's languages.
 */
namespace IxvoNo.Lexicon;

public interface IRawLexiconFactory<T>
{
    IRawLexicon<T> OpenLexicon(string uid, string lang, IEnumerable<string> userLangs);
}
