/*
 * Reads word lemmas from the WordNet index readers of an IWnDb, one part of speech at a time, and
 * turns underscores into spaces. A known part of speech limits the scan to its index, while a null
 * or Unknown one scans noun, verb, adjective and adverb in that order. Disposing the provider
 * disposes the database it was given.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.Extensions;
using IxvoNo.WordNet;

namespace IxvoNo.WordGrep;

internal class WnWordListProvider : IWordListProvider
{
    private readonly ILogger _logger;
    private readonly IWnDb _wnDb;
    private readonly PartOfSpeech _partOfSpeech;

    public WnWordListProvider(ILogger<WnWordListProvider> logger, IWnDb wnDb, PartOfSpeech partOfSpeech)
    {
        _logger = logger;
        _wnDb = wnDb;
        _partOfSpeech = partOfSpeech;
    }

    public IEnumerable<string> WordList
    {
        get
        {
            PartOfSpeechFlag[] parts;
            if (_partOfSpeech != null && _partOfSpeech.Flag != PartOfSpeechFlag.Unknown)
            {
                parts = [_partOfSpeech.Flag];
            }
            else
            {
                parts =
                [
                    PartOfSpeechFlag.Noun,
                    PartOfSpeechFlag.Verb,
                    PartOfSpeechFlag.Adj,
                    PartOfSpeechFlag.Adv
                ];
            }

            foreach (var flag in parts)
            {
                var part = PartOfSpeech.Of(flag);
                // A null reader is logged and that part of speech is skipped, so the remaining
                // indexes still stream.
                var reader = _wnDb.GetIndexReader(part);

                if (reader == null)
                {
                    _logger.LogError("{Provider} is not open or disposed", nameof(WnWordListProvider));
                    continue;
                }

                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();

                    var text = line ?? string.Empty;

                    // Blank lines are yielded as empty strings, and a line without a space is
                    // yielded whole.
                    if (text.IsNullOrEmpty())
                    {
                        yield return text;
                        continue;
                    }

                    var idx = text.IndexOf(' ');

                    if (idx < 0)
                    {
                        yield return text;
                        continue;
                    }

                    // Only the text before the first space is kept, so a line 'ice_cream n 1'
                    // yields 'ice cream'.
                    yield return text[..idx].Replace("_", " ");
                }
            }
        }
    }

    public void Dispose()
    {
        _wnDb.Dispose();
    }
}
