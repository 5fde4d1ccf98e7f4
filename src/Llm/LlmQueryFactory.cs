using System.ClientModel;
using Microsoft.Extensions.Logging;
using OpenAI;

namespace IxvoNo.Llm;

/// <summary>
/// Makes queries on an OpenAI-compatible service; the options' Endpoint, when set, replaces the
/// service's default address.
/// </summary>
public class LlmQueryFactory(ILoggerFactory loggerFactory) : ILlmQueryFactory
{
    public ILlmQuery Create(string apiName, string apiKey, LLmQueryOptions queryOptions)
    {
        var clientOptions = new OpenAIClientOptions();
        var endpoint = queryOptions.ApiOptions?.Endpoint;
        if (!string.IsNullOrEmpty(endpoint))
        {
            clientOptions.Endpoint = new Uri(endpoint);
        }

        var client = new OpenAIClient(new ApiKeyCredential(apiKey), clientOptions);
        return new OpenAiLlmQuery(loggerFactory.CreateLogger<OpenAiLlmQuery>(), client, queryOptions);
    }
}
