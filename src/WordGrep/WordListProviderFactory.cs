/*
 * Builds word list providers for WordNet index files, per-letter scrabble lists, Hunspell
 * dictionaries and Jieba dictionaries. Each provider gets its data source, and the WordNet one
 * also gets a logger.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.File;
using IxvoNo.WordNet;

namespace IxvoNo.WordGrep;

public class WordListProviderFactory : IWordListProviderFactory
{
    private readonly ILoggerFactory _loggerFactory;

    public WordListProviderFactory(ILoggerFactory loggerFactory)
    {
        _loggerFactory = loggerFactory;
    }

    /// <summary>
    /// Passes the Unknown part of speech, which makes the provider read all four WordNet indexes.
    /// </summary>
    public IWordListProvider CreateWnWordListProvider(IWnDb wnDb)
    {
        return new WnWordListProvider(_loggerFactory.CreateLogger<WnWordListProvider>(), wnDb,
            PartOfSpeech.Of(PartOfSpeechFlag.Unknown));
    }

    public IWordListProvider CreateWnWordListProvider(IWnDb wnDb, PartOfSpeech partOfSpeech)
    {
        return new WnWordListProvider(_loggerFactory.CreateLogger<WnWordListProvider>(), wnDb, partOfSpeech);
    }

    /// <summary>
    /// Omitting firstChar leaves the provider's '\0' default, so all twenty-six letter files are
    /// read.
    /// </summary>
    public IWordListProvider CreateScrabbleWordListProvider(string dataDir, IFileStore fileStore)
    {
        return new ScrabbleWordListProvider(dataDir, fileStore);
    }

    public IWordListProvider CreateScrabbleWordListProvider(string dataDir, IFileStore fileStore, char firstChar)
    {
        return new ScrabbleWordListProvider(dataDir, fileStore, firstChar);
    }

    public IWordListProvider CreateHunspellWordListProvider(string dictFilePath)
    {
        return new HunspellWordListProvider(dictFilePath);
    }

    public IWordListProvider CreateJiebaWordListProvider(string dictFilePath, IFileStore fileStore)
    {
        // The provider's constructor takes the file store before the path, the reverse of this
        // method's parameter order.
        return new JiebaWordListProvider(fileStore, dictFilePath);
    }
}
