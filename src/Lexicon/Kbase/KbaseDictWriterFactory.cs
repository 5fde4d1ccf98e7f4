/*
 * Makes a new KbaseDictWriter on each call. The writer receives the header builder, the
 * string-keyed table of entry sequences, and the injected file store and logger.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.File;

namespace IxvoNo.Lexicon.Kbase;

public class KbaseDictWriterFactory : IKbaseDictWriterFactory
{
    private readonly IFileStore _fileStore;
    private readonly ILogger<KbaseDictWriter> _writerLogger;

    public KbaseDictWriterFactory(IFileStore fileStore, ILogger<KbaseDictWriter> writerLogger)
    {
        _fileStore = fileStore;
        _writerLogger = writerLogger;
    }

    public ILexiconWriter CreateWriter(LexiconHeader.Builder headerBuilder,
        IReadOnlyDictionary<string, IEnumerable<IDataSetEntry<string,KbaseDictEntryContent>>> entriesTable)
    {
        // Nothing is written here; the writer is only given its inputs.
        return new KbaseDictWriter(_fileStore, _writerLogger)
        {
            HeaderBuilder = headerBuilder,
            EntriesTable = entriesTable
        };
    }
}
