namespace IxvoNo.Article;

/// <summary>
/// Represents the <see cref="WordLookupCacheRecord" />.
/// </summary>
public sealed record WordLookupCacheRecord()
{
    /// <summary>
    /// Gets the provider id.
    /// </summary>
    public string ProviderId { get; init; } = string.Empty;

    /// <summary>
    /// Gets the model.
    /// </summary>
    public string Model { get; init; }

    /// <summary>
    /// Gets the source lang.
    /// </summary>
    public string SourceLang { get; init; } = string.Empty;

    /// <summary>
    /// Gets the target lang.
    /// </summary>
    public string TargetLang { get; init; } = string.Empty;

    /// <summary>
    /// Gets the result.
    /// </summary>
    public WordLookupResult Result { get; init; } = new();
}
