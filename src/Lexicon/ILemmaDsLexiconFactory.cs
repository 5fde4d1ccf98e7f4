/*
 * Opens a lemma lexicon file, with an optional formatter for its entities' HTML.
 */
namespace IxvoNo.Lexicon;

public interface ILemmaDsLexiconFactory
{
    ILemmaLexicon<LemmaEntity> OpenLexicon(string lexiconFilePath);

    ILemmaLexicon<LemmaEntity> OpenLexicon(string lexiconFilePath, ILemmaEntityFormatter<LemmaEntity> defFormatter);
}
