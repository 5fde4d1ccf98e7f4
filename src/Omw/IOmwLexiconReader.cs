using System.Collections.Generic;
using IxvoNo.Lexicon;
using IxvoNo.WordNet;

namespace IxvoNo.Omw
{
    /// <summary>
    /// An OMW lexicon file: lemmas of one language and the synset texts they point to.
    /// </summary>
    public interface IOmwLexiconReader : ILiteralLexicon, ILexiconReader
    {
        /// <summary>
        /// Through the primary index; Unknown keeps every part of speech. Never null.
        /// </summary>
        IReadOnlyList<OmwLemmaContent> LookupLemmas(string searchString,
            PartOfSpeechFlag partOfSpeechFlag = PartOfSpeechFlag.Unknown);

        /// <summary>
        /// As LookupLemmas, through the DAWG index.
        /// </summary>
        IReadOnlyList<OmwLemmaContent> DawgLookupLemmas(string searchString,
            PartOfSpeechFlag partOfSpeechFlag = PartOfSpeechFlag.Unknown);

        IReadOnlyList<OmwSynsetContent> LookupSynsets(int synsetOffset, PartOfSpeechFlag posFlag);
    }
}
