/*
 * Creates a new KbookLexiconReader on each call from the injected file store and logger. It opens
 * the reader on the given stream or file path, passes the memory-stream flag through, and returns
 * it already open.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.File;

namespace IxvoNo.Lexicon.Kbase;

public class KbookLexiconFactory : IKbookLexiconFactory
{
    private readonly IFileStore _fileStore;
    private readonly ILogger<KbookLexiconReader> _readerLogger;

    public KbookLexiconFactory(IFileStore fileStore, ILogger<KbookLexiconReader> readerLogger)
    {
        _fileStore = fileStore;
        _readerLogger = readerLogger;
    }

    public IKbookLexiconReader OpenLexicon(Stream lexiconStream, bool useMemStream)
    {
        var reader = new KbookLexiconReader(_fileStore, _readerLogger);
        reader.Open(lexiconStream, useMemStream);
        return reader;
    }

    public IKbookLexiconReader OpenLexicon(string lexiconFilePath, bool useMemStream)
    {
        var reader = new KbookLexiconReader(_fileStore, _readerLogger);
        reader.Open(lexiconFilePath, useMemStream);
        return reader;
    }
}
