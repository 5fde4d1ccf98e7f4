/*
 * Tuning for WordLookupService: MaxWordsPerAiBatch caps the words sent in each AI call.
 */
namespace IxvoNo.Article;

public sealed record WordLookupServiceOptions
{
    public static WordLookupServiceOptions Default { get; } = new();

    public int MaxWordsPerAiBatch { get; init; } = 256;
}
