/*
 * Fixed names for the lemma and synset data sets and their indexes, used as keys in the lexicon
 * header.
 */
using IxvoNo.Lexicon;

namespace IxvoNo.Omw
{
    public static class OmwLexiconDef
    {
        public static string LemmaDataSetName => "lemma";
        public static string SynsetDataSetName => "synset";
        public static string LemmaPrimaryIndexName => "primary";
        public static string LemmaDawgIndexName => "dawg";
        public static string SynsetPrimaryIndexName => "binary";
    }
}
