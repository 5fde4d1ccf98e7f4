/*
 * Input to TranslationCoordinator.TranslateAsync: content and language pair select registry and
 * cache entries, and a blank ApiKey stops the call.
 */
namespace IxvoNo.Translation;

public sealed class TranslationRequest
{
    public required string ContentId { get; init; }
    public required string SourceLang { get; init; }
    public required string TargetLang { get; init; }
    public required List<SentenceInfo> Sentences { get; init; }
    public required string ApiKey { get; init; }
    public string? Endpoint { get; init; }
    public string? Model { get; init; }
    public int Priority { get; init; }
}
