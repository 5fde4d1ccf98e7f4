using IxvoNo.Internal.File;
using IxvoNo.WordNet;

namespace IxvoNo.WordGrep;

/// <summary>
/// Creates the word lists to search.
/// </summary>
public interface IWordListProviderFactory
{
    /// <summary>The lemmas of all four WordNet indexes.</summary>
    IWordListProvider CreateWnWordListProvider(IWnDb wnDb);

    /// <summary>The lemmas of one WordNet part of speech.</summary>
    IWordListProvider CreateWnWordListProvider(IWnDb wnDb, PartOfSpeech partOfSpeech);

    /// <summary>The words of the scrabble lists a.lst to z.lst in dataDir.</summary>
    IWordListProvider CreateScrabbleWordListProvider(string dataDir, IFileStore fileStore);

    /// <summary>The words of the scrabble list of one first letter.</summary>
    IWordListProvider CreateScrabbleWordListProvider(string dataDir, IFileStore fileStore, char firstChar);

    /// <summary>The words of a Hunspell .dic file.</summary>
    IWordListProvider CreateHunspellWordListProvider(string dictFilePath);

    /// <summary>The words of a jieba dict.txt.</summary>
    IWordListProvider CreateJiebaWordListProvider(string dictFilePath, IFileStore fileStore);
}
