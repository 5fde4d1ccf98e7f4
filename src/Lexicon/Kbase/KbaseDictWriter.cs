/*
 * Writes Kbase dictionaries with SimpleLexiconWriter's logic, using KbaseDictEntryContentOp for
 * each entry's content.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.File;

namespace IxvoNo.Lexicon.Kbase;

public class KbaseDictWriter : SimpleLexiconWriter<KbaseDictEntryContent>
{
    protected override IContentOp<string, KbaseDictEntryContent> ContentOp { get; } = new KbaseDictEntryContentOp();

    public KbaseDictWriter(IFileStore fileStore, ILogger<KbaseDictWriter> logger) : base(fileStore, logger)
    {
    }
}
