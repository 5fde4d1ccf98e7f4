/*
 * Creates an OmwLexiconReader that shares the injected file store and logger, opens it from a
 * stream or a file path with the given useMemStream choice, and returns it. The caller then owns
 * the reader and must dispose it.
 */
using IxvoNo.Internal.File;
using IxvoNo.Lexicon;
using System.IO;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Omw
{
    public class OmwLexiconFactory : IOmwLexiconFactory
    {
        private readonly IFileStore _fileStore;
        private readonly ILogger<OmwLexiconReader> _readerLogger;

        public OmwLexiconFactory(IFileStore fileStore, ILogger<OmwLexiconReader> readerLogger)
        {
            _fileStore = fileStore;
            _readerLogger = readerLogger;
        }

        public IOmwLexiconReader OpenLexicon(Stream lexiconStream, bool useMemStream)
        {
            var lexicon = new OmwLexiconReader(_fileStore, _readerLogger);
            // IsOpen is not checked here, unlike in OmwLexiconGroup.Open.
            lexicon.Open(lexiconStream, useMemStream);
            return lexicon;
        }

        public IOmwLexiconReader OpenLexicon(string lexiconFilePath, bool useMemStream)
        {
            var lexicon = new OmwLexiconReader(_fileStore, _readerLogger);
            lexicon.Open(lexiconFilePath, useMemStream);
            return lexicon;
        }
    }
}
