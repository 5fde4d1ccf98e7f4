using System.Security.Cryptography;
using System.Text;
using IxvoNo.Article;

namespace IxvoNo.Llm;

/// <summary>
/// What a query sends besides the user prompt: the system prompt, the JSON schema with its name,
/// description and strictness, and the API options it was built from.
/// </summary>
public class LLmQueryOptions(string? name)
{
    public string? Name { get; } = name;
    public string? Description { get; set; }
    public string? JsonSchema { get; set; }
    public string? SystemPrompt { get; set; }
    public bool Strict { get; set; }

    /// <summary>
    /// The options the query was built from; callers cast it to the derived options type.
    /// </summary>
    public LlmApiOptions? ApiOptions { get; set; }

    public string? Model => ApiOptions?.Model;

    /// <summary>
    /// Hex SHA-256 of the key with the model, schema and prompts, so an answer cached under it is
    /// not reused once any of them changes.
    /// </summary>
    public string ComputeHash(string key)
    {
        var text = string.Join("\n", key, Model, Name, JsonSchema, SystemPrompt);
        return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
