/*
 * Deserializes an MlArticle from JSON leniently, matching property names case-insensitively and
 * accepting comments and trailing commas. A malformed document is logged and yields null.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Article;

public class MlArticleJsonParser
{
    private readonly ILogger _logger;
    private readonly JsonSerializerOptions _options;

    public MlArticleJsonParser(ILogger logger)
    {
        _logger = logger;
        _options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };
    }

    public MlArticle? ParseJson(string json)
    {
        try
        {
            // Only JsonException is caught; other exceptions reach the caller.
            return JsonSerializer.Deserialize<MlArticle>(json, _options);
        }
        catch (JsonException ex)
        {
            _logger.LogError("JSON Parsing Error: {Error}", ex);
            return null;
        }
    }
}
