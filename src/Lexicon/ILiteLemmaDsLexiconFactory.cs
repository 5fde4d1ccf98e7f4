/*
 * Opens a lite lemma lexicon file for a language pair, either plain or editable.
 */
namespace IxvoNo.Lexicon;

public interface ILiteLemmaDsLexiconFactory
{
    ILiteLemmaLexicon OpenLexicon(string lexiconFilePath, string fromLangTag, string toLangTag);

    IEditableLiteLemmaLexicon OpenEditableLexicon(string lexiconFilePath, string fromLangTag, string toLangTag);
}
