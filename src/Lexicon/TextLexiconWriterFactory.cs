/*
 * Builds a TextLexiconWriter with the injected file store and logger and presets its header
 * builder and per-dataset entries. The result is ready for CreateLexiconFile or
 * WriteLexiconStream.
 */
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon
{

  public interface ITextLexiconWriterFactory
  {
    ILexiconWriter CreateWriter(LexiconHeader.Builder headerBuilder, IReadOnlyDictionary<string, IEnumerable<IDataSetEntry<string, string>>> entriesTable);
  }

  public class TextLexiconWriterFactory : ITextLexiconWriterFactory
  {
    public TextLexiconWriterFactory(Internal.File.IFileStore fileStore, ILogger<TextLexiconWriter> writerLogger)
    {
      _fileStore = fileStore;
      _writerLogger = writerLogger;
    }

    /// <summary>
    /// Nothing is checked here. A null header or a missing dataset entry only fails when the writer
    /// runs.
    /// </summary>
    public ILexiconWriter CreateWriter(LexiconHeader.Builder headerBuilder, IReadOnlyDictionary<string, IEnumerable<IDataSetEntry<string, string>>> entriesTable)
    {
      return new TextLexiconWriter(_fileStore, _writerLogger)
      {
        HeaderBuilder = headerBuilder,
        EntriesTable = entriesTable,
      };
    }

    private readonly Internal.File.IFileStore _fileStore;
    private readonly ILogger<TextLexiconWriter> _writerLogger;
  }
}
