namespace IxvoNo.WordGrep;

public class HunspellWordListProvider : IWordListProvider
{
    private readonly string _dictFilePath;

    public HunspellWordListProvider(string dictFilePath)
    {
        _dictFilePath = dictFilePath;
    }

    public void Dispose()
    {
    }

    public IEnumerable<string> WordList
    {
        get
        {
            // The file is opened again on every enumeration and closed when it ends or is abandoned.
            using var reader = new StreamReader(File.OpenRead(_dictFilePath));

            // The first line holds the (approximate) word count.
            reader.ReadLine();

            while (!reader.EndOfStream)
            {
                // An entry is "word/FLAGS", then optional tab-separated morphological fields; "\/" is
                // a slash within the word.
                var entry = reader.ReadLine()!.Split('\t')[0];
                var idx = entry.IndexOf('/');
                while (idx > 0 && entry[idx - 1] == '\\')
                {
                    idx = entry.IndexOf('/', idx + 1);
                }

                yield return (idx < 0 ? entry : entry[..idx]).Replace("\\/", "/");
            }
        }
    }
}
