/*
 * Creates a TextLexiconReader with the injected file store and logger, opens it from a stream or a
 * file path, and returns it.
 */
using IxvoNo.Internal.File;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon
{
  public interface ITextLexiconFactory
  {
    ISimpleLexiconReader OpenLexicon(Stream lexiconStream, bool useMemStream);
    ISimpleLexiconReader OpenLexicon(string lexiconFilePath, bool useMemStream);
  }

  public class TextLexiconFactory : ITextLexiconFactory
  {
    public TextLexiconFactory(IFileStore fileStore, ILogger<TextLexiconReader> readerLogger)
    {
      _fileStore = fileStore;
      _readerLogger = readerLogger;
    }

    public ISimpleLexiconReader OpenLexicon(Stream lexiconStream, bool useMemStream)
    {
      var lexicon = new TextLexiconReader(_fileStore, _readerLogger);
      lexicon.Open(lexiconStream, useMemStream);
      return lexicon;
    }

    /// <summary>
    /// Open by path logs and swallows errors, so the returned reader may be unopened. The stream
    /// overload throws instead.
    /// </summary>
    public ISimpleLexiconReader OpenLexicon(string lexiconFilePath, bool useMemStream)
    {
      var lexicon = new TextLexiconReader(_fileStore, _readerLogger);
      lexicon.Open(lexiconFilePath, useMemStream);
      return lexicon;
    }

    private readonly IFileStore _fileStore;
    private readonly ILogger<TextLexiconReader> _readerLogger;
  }
}
