namespace IxvoNo.Article;

/// <summary>
/// Represents the <see cref="WordLookupRequest" />.
/// </summary>
public sealed record WordLookupRequest()
{
    /// <summary>
    /// Gets the words.
    /// </summary>
    public IReadOnlyList<string> Words { get; init; } = [];

    /// <summary>
    /// Gets the source lang.
    /// </summary>
    public string SourceLang { get; init; } = "en";

    /// <summary>
    /// Gets the target lang.
    /// </summary>
    public string TargetLang { get; init; } = "zh";

    /// <summary>
    /// Gets the provider id.
    /// </summary>
    public string ProviderId { get; init; } = "openai";

    /// <summary>
    /// Gets the api key.
    /// </summary>
    public string? ApiKey { get; init; }

    /// <summary>
    /// Gets the endpoint.
    /// </summary>
    public string? Endpoint { get; init; }

    /// <summary>
    /// Gets the model.
    /// </summary>
    public string? Model { get; init; }

    /// <summary>
    /// Gets the profile.
    /// </summary>
    public WordLookupProfile Profile { get; init; }

    /// <summary>
    /// Gets the detail level.
    /// </summary>
    public WordLookupDetailLevel DetailLevel { get; init; }

    /// <summary>
    /// Gets the enable offline lexicon.
    /// </summary>
    public bool EnableOfflineLexicon { get; init; } = true;

    /// <summary>
    /// Gets the enable ai.
    /// </summary>
    public bool EnableAi { get; init; } = true;

    /// <summary>
    /// Gets the return partial results.
    /// </summary>
    public bool ReturnPartialResults { get; init; }

    /// <summary>
    /// Gets the resolved profile.
    /// </summary>
    public WordLookupProfile ResolvedProfile =>
        Profile == WordLookupProfile.DictionaryPopup || DetailLevel == WordLookupDetailLevel.Full
            ? WordLookupProfile.DictionaryPopup
            : WordLookupProfile.ReadingAssist;

    /// <summary>
    /// Gets the requested detail level.
    /// </summary>
    public WordLookupDetailLevel RequestedDetailLevel =>
        ResolvedProfile == WordLookupProfile.DictionaryPopup
            ? WordLookupDetailLevel.Full
            : DetailLevel;

    /// <summary>
    /// Gets the allows partial fallback.
    /// </summary>
    public bool AllowsPartialFallback =>
        RequestedDetailLevel == WordLookupDetailLevel.Full || ReturnPartialResults;
}
