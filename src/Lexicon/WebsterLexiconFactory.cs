/*
 * Declares and implements a factory for Webster lexicon readers. Each call builds a
 * WebsterLexiconReader with the injected file store, word morph factory and logger, then opens it
 * from a stream or a file path. The stream overload throws for an invalid or already-open stream.
 * The path overload logs failures and returns the reader unopened.
 */
using IxvoNo.Common;
using IxvoNo.Internal.File;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon
{
  public interface IWebsterLexiconFactory
  {
    IWebsterLexiconReader OpenLexicon(Stream lexiconStream, bool useMemStream);
    IWebsterLexiconReader OpenLexicon(string lexiconFilePath, bool useMemStream);
  }
}

namespace IxvoNo.Lexicon
{
  public class WebsterLexiconFactory : IWebsterLexiconFactory
  {
    public WebsterLexiconFactory(IFileStore fileStore, IWordMorphFactory wordMorphFactory, ILogger<WebsterLexiconReader> readerLogger)
    {
      _fileStore = fileStore;
      _wordMorphFactory = wordMorphFactory;
      _readerLogger = readerLogger;
    }

    public IWebsterLexiconReader OpenLexicon(Stream lexiconStream, bool useMemStream)
    {
      var lexicon = new WebsterLexiconReader(_fileStore, _wordMorphFactory, _readerLogger);
      lexicon.Open(lexiconStream, useMemStream);
      return lexicon;
    }

    public IWebsterLexiconReader OpenLexicon(string lexiconFilePath, bool useMemStream)
    {
      var lexicon = new WebsterLexiconReader(_fileStore, _wordMorphFactory, _readerLogger);
      lexicon.Open(lexiconFilePath, useMemStream);
      return lexicon;
    }

    private readonly IFileStore _fileStore;
    private readonly IWordMorphFactory _wordMorphFactory;
    private readonly ILogger<WebsterLexiconReader> _readerLogger;
  }
}
