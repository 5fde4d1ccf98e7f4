/*
 * Creates a new KbaseDictReader on each call from the injected file store and logger. It opens the
 * reader on the given stream or file path, passes the memory-stream flag through, and returns the
 * opened reader.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.File;

namespace IxvoNo.Lexicon.Kbase;

public class KbaseDictFactory : IKbaseDictFactory
{
    private readonly IFileStore _fileStore;
    private readonly ILogger<KbaseDictReader> _readerLogger;

    public KbaseDictFactory(IFileStore fileStore, ILogger<KbaseDictReader> readerLogger)
    {
        _fileStore = fileStore;
        _readerLogger = readerLogger;
    }

    public IKbaseDictReader OpenLexicon(Stream lexiconStream, bool useMemStream)
    {
        var reader = new KbaseDictReader(_fileStore, _readerLogger);
        reader.Open(lexiconStream, useMemStream);
        return reader;
    }

    public IKbaseDictReader OpenLexicon(string lexiconFilePath, bool useMemStream)
    {
        var reader = new KbaseDictReader(_fileStore, _readerLogger);
        reader.Open(lexiconFilePath, useMemStream);
        return reader;
    }
}
