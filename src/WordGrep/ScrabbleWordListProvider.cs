/*
 * Streams words from per-letter list files such as 'a.lst' in a data directory. It reads all
 * twenty-six files in alphabetical order, or only the file for a chosen first letter.
 */
using IxvoNo.Internal.File;

namespace IxvoNo.WordGrep;

internal class ScrabbleWordListProvider : IWordListProvider
{
    private readonly string _dataDir;
    private readonly IFileStore _fileStore;
    private readonly char _firstChar;

    public ScrabbleWordListProvider(string dataDir, IFileStore fileStore, char firstChar = '\0')
    {
        _firstChar = firstChar;
        _dataDir = dataDir;
        _fileStore = fileStore;
    }

    public IEnumerable<string> WordList
    {
        get
        {
            // The '\0' default means no letter was chosen. Any other character selects the single
            // file named after it, used exactly as given with no change of case.
            var letters = _firstChar == '\0'
                ? "abcdefghijklmnopqrstuvwxyz"
                : $"{_firstChar}";

            foreach (var letter in letters)
            {
                var fileStream = _fileStore.OpenRead(Path.Combine(_dataDir, $"{letter}.lst"));
                using(var reader = new StreamReader(fileStream))
                {
                    while (!reader.EndOfStream)
                    {
                        yield return reader.ReadLine()!;
                    }
                }
            }
        }
    }

    public void Dispose()
    {
    }
}
