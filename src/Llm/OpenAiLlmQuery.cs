/*
 * Sends one prompt to an OpenAI chat model and streams the answer. Each non-empty text piece goes
 * to the update callback as it arrives, an empty string signals completion, and the joined text is
 * returned. The system prompt, model name and optional JSON schema come from the query options.
 * Failures during the request are rethrown as LlmQueryException, and client errors keep their HTTP
 * status.
 */
using Microsoft.Extensions.Logging;
using OpenAI;
using OpenAI.Chat;

namespace IxvoNo.Llm;

public class OpenAiLlmQuery: ILlmQuery
{
    private readonly ILogger _logger;
    private readonly OpenAIClient _client;

    public OpenAiLlmQuery(ILogger<OpenAiLlmQuery> logger, OpenAIClient client, LLmQueryOptions queryOptions)
    {
        _logger = logger;
        _client = client;
        QueryOptions = queryOptions;
    }

    public string ComputeHash(string key)
    {
        return QueryOptions.ComputeHash($"openai_{key}");
    }

    public async Task<string> QueryAsync(string userPrompt, Action<string> updateAction, CancellationToken ct)
    {
        // An empty prompt skips the call but still sends the completion signal, an empty string,
        // to the callback.
        if (string.IsNullOrEmpty(userPrompt))
        {
            updateAction?.Invoke(string.Empty);
            return string.Empty;
        }
        var messages = new List<ChatMessage>(2)
        {
            new UserChatMessage(userPrompt),
            new SystemChatMessage(QueryOptions.SystemPrompt)
        };

        var completionOptions = new ChatCompletionOptions();
        if (!string.IsNullOrEmpty(QueryOptions.JsonSchema))
        {
            completionOptions.ResponseFormat = ChatResponseFormat.CreateJsonSchemaFormat(
                QueryOptions.Name,
                BinaryData.FromBytes(System.Text.Encoding.UTF8.GetBytes(QueryOptions.JsonSchema)),
                QueryOptions.Description,
                QueryOptions.Strict
            );
        }

        try
        {
            // A missing model name falls back to the literal default-model.
            var model = string.IsNullOrEmpty(QueryOptions.Model) ? "default-model" : QueryOptions.Model;
            var chatClient = _client.GetChatClient(model);

            var completionUpdates = chatClient.CompleteChatStreamingAsync(messages, completionOptions);
            var allText = string.Empty;
            StreamingChatCompletionUpdate lastUpdate = null;

            // Task.Run receives ct, so a token that is already cancelled makes it throw, and the
            // general catch wraps that. A cancellation during streaming instead breaks the loop
            // and returns the text received so far, without the completion signal.
            await Task.Run(async () =>
            {
                await foreach (var update in completionUpdates)
                {

                    if (ct.IsCancellationRequested)
                        break;

                    lastUpdate = update;
                    var updatePart = update.ContentUpdate;

                    // When one update holds several parts, text ends up as the last part's text
                    // only.
                    if (updatePart.Count > 0)
                    {
                        var text = string.Empty;
                        foreach (var part in updatePart)
                        {
                            text = part.Text;
                        }

                        if (!string.IsNullOrEmpty(text))
                        {
                            allText += text;
                            updateAction?.Invoke(text);
                        }
                    }
                }
                if (!ct.IsCancellationRequested)
                {
                    updateAction?.Invoke(string.Empty);
                }
            }, ct);

            // The finish reason and token usage come from the last update received, which is null
            // when the stream yielded nothing.
            HandleFinishReason(lastUpdate?.FinishReason);
            LoggerExtensions.LogDebug(_logger, "InputTokenCount: {InputTokenCount}", lastUpdate?.Usage?.InputTokenCount);
            LoggerExtensions.LogDebug(_logger, "OutputTokenCount: {OutputTokenCount}", lastUpdate?.Usage?.OutputTokenCount);

            return allText;
        }
        catch (System.ClientModel.ClientResultException e)
        {
            // This specific catch comes before the general one so client errors keep their status
            // code in the wrapper.
            LoggerExtensions.LogDebug(_logger, "ClientResultException: {Message}", e.Message);
            throw new LlmQueryException(e.Message, e.Status, e);
        }
        catch (Exception e)
        {
            LoggerExtensions.LogDebug(_logger, "Exception: {Message}", e.Message);
            throw new LlmQueryException(e.Message, e);
        }
    }

    public LLmQueryOptions QueryOptions { get; }

    /// <summary>
    /// Known reasons log a fixed message and return; null or any other value reaches the generic
    /// log at the end.
    /// </summary>
    private void HandleFinishReason(ChatFinishReason? finishReason)
    {
        if (finishReason != null)
        {
            switch (finishReason)
            {
                case ChatFinishReason.Stop:
                    LoggerExtensions.LogDebug(_logger, "ChatFinishReason.Stop");
                    return;
                case ChatFinishReason.ToolCalls:
                    LoggerExtensions.LogDebug(_logger, "ChatFinishReason.ToolCalls");
                    return;
                case ChatFinishReason.Length:
                    LoggerExtensions.LogDebug(_logger, "Incomplete model output due to MaxTokens parameter or token limit exceeded.");
                    return;
                case ChatFinishReason.ContentFilter:
                    LoggerExtensions.LogDebug(_logger, "Omitted content due to a content filter flag.");
                    return;
                case ChatFinishReason.FunctionCall:
                    LoggerExtensions.LogDebug(_logger, "Deprecated in favor of tool calls.");
                    return;
            }
        }

        LoggerExtensions.LogDebug(_logger, "{FinishReason}", finishReason.ToString() ?? "Unknown reason");
    }
}
