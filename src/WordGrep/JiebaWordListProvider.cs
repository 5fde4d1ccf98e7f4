/*
 * Streams the first space-separated field of each line of a dictionary file as a word list,
 * opening the file again through the file store on every enumeration.
 */
using IxvoNo.Internal.File;

namespace IxvoNo.WordGrep;

public class JiebaWordListProvider : IWordListProvider
{
    private readonly IFileStore _fileStore;
    private readonly string _dictFilePath;


    public JiebaWordListProvider(IFileStore fileStore, string dictFilePath)
    {
        _fileStore = fileStore;
        _dictFilePath = dictFilePath;
    }

    public void Dispose()
    {
    }

    public IEnumerable<string> WordList
    {
        get
        {
            // Nothing is read until the sequence is enumerated, and disposing the reader when
            // iteration ends or stops also closes the stream.
            var stream = _fileStore.OpenRead(_dictFilePath);
            using var reader = new StreamReader(stream);

            while (!reader.EndOfStream)
            {
                yield return reader.ReadLine()!.Split(' ')[0];
            }
        }
    }
}
