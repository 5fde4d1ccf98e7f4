using System;
using System.Collections.Generic;
using IxvoNo.Lexicon;
using IxvoNo.Lexicon.Parser;

namespace IxvoNo.Omw
{
    /// <summary>
    /// Parses an OMW tab file into the entries an OMW lexicon writer takes.
    /// </summary>
    public interface IOmwTabFileParser : ILexiconSourceParser, IDisposable
    {
        IEnumerable<IDataSetEntry<string, OmwLemmaContent>> LemmaEntries { get; }

        IEnumerable<IDataSetEntry<Tuple<byte, int>, OmwSynsetContent>> SynsetEntries { get; }
    }
}
