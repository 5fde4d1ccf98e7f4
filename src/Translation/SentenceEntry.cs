/*
 * Tracks one sentence's translation progress: its status, final translation, streaming preview,
 * request id and failure count, all of which callers update.
 */
namespace IxvoNo.Translation;

public sealed class SentenceEntry
{
    public SentenceStatus Status { get; set; } = SentenceStatus.NotTranslated;
    public SentenceInfo Sentence { get; }
    public string? Translation { get; set; }
    public string? PartialPreview { get; set; }
    public string? RequestId { get; set; }
    public int FailCount { get; set; }

    public SentenceEntry(SentenceInfo sentence)
    {
        Sentence = sentence;
    }
}
