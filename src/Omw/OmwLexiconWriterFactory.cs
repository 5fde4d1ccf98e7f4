/*
 * Creates a new OmwLexiconWriter on each call and wires in the shared file store, the logger, the
 * header builder and both entry sequences. The sequences are stored as they are and are not
 * enumerated here. The header builder must already describe both data sets and hold the language
 * table that the entries use.
 */
using System;
using System.Collections.Generic;
using IxvoNo.Internal.File;
using IxvoNo.Lexicon;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Omw
{
    public class OmwLexiconWriterFactory : IOmwLexiconWriterFactory
    {
        private readonly IFileStore _fileStore;
        private readonly ILogger<OmwLexiconWriter>? _writerLogger;

        public OmwLexiconWriterFactory(IFileStore fileStore, ILogger<OmwLexiconWriter>? writerLogger)
        {
            _fileStore = fileStore;
            _writerLogger = writerLogger;
        }
        public ILexiconWriter CreateWriter(LexiconHeader.Builder headerBuilder, IEnumerable<IDataSetEntry<string, OmwLemmaContent>> lemmaEntries,
            IEnumerable<IDataSetEntry<Tuple<byte, int>, OmwSynsetContent>> synsetEntries)
        {
            return new OmwLexiconWriter(_fileStore, _writerLogger)
            {
                HeaderBuilder = headerBuilder,
                LemmaEntries = lemmaEntries,
                SynsetEntries = synsetEntries
            };
        }
    }
}
