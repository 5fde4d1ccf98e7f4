/*
 * Makes an OMW lexicon writer from a header builder, string-keyed lemma entries and synset entries
 * keyed by byte-int pairs.
 */
using System;
using System.Collections.Generic;
using IxvoNo.Lexicon;

namespace IxvoNo.Omw
{
    public interface IOmwLexiconWriterFactory
    {
        ILexiconWriter CreateWriter(LexiconHeader.Builder headerBuilder,
            IEnumerable<IDataSetEntry<string, OmwLemmaContent>> lemmaEntries,
            IEnumerable<IDataSetEntry<Tuple<byte, int>, OmwSynsetContent>> synsetEntries);
    }
}
