namespace IxvoNo.Llm;

/// <summary>
/// One configured chat query: a system prompt (and optional JSON schema) sent with each user prompt.
/// </summary>
public interface ILlmQuery
{
    /// <summary>
    /// A hash of the key together with the query's settings, for caching answers.
    /// </summary>
    string ComputeHash(string key);

    /// <summary>
    /// Streams the answer to <paramref name="updateAction"/> piece by piece (an empty string marks
    /// the end) and returns the whole text.
    /// </summary>
    Task<string> QueryAsync(string userPrompt, Action<string>? updateAction = null, CancellationToken ct = default);

    LLmQueryOptions QueryOptions { get; }
}
