/*
 * Queued work item; TranslationQueue orders jobs by Priority and removes them by RequestId.
 */
using IxvoNo.Translation;

namespace IxvoNo.Translation;

public sealed record TranslationJob(
    string RequestId,
    IReadOnlyList<SentenceInfo> Sentences,
    string SourceLang,
    string TargetLang,
    int Priority);
