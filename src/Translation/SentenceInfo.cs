/*
 * Identifies a sentence by its paragraph and sentence index; for example, Id renders as "p2s5".
 */
namespace IxvoNo.Translation;

public sealed record SentenceInfo(int ParagraphIndex, int SentenceIndex, string Text)
{
    public string Id => $"p{ParagraphIndex}s{SentenceIndex}";
}
