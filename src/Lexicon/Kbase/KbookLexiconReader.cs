/*
 * Kbook lexicon reader that keeps TextLexiconReader's behaviour and adds the IKbookLexiconReader
 * interface.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.File;

namespace IxvoNo.Lexicon.Kbase;

public class KbookLexiconReader : TextLexiconReader, IKbookLexiconReader
{
    public KbookLexiconReader(IFileStore fileStore, ILogger<KbookLexiconReader> logger) : base(fileStore, logger)
    {
    }
}
