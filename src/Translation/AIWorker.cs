/*
 * Sends a batch of sentences to a chat-completions endpoint as one streamed request and turns the
 * streamed JSON answer into per-sentence translations. NumberedProtocol builds a prompt that
 * numbers the sentences. Each streamed token goes to a TwoPassParser, and its preview and
 * authoritative events are queued. FlushPendingAsync then drains that queue, maps each numbered
 * key back to its sentence and awaits the caller's callbacks. Authoritative values are collected
 * by original text and, at the end, spread back onto sentence numbers so NumberedProtocol can
 * report which sentences got nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace IxvoNo.Translation;

public sealed class AIWorker
{
    private readonly HttpClient _http;

    public AIWorker(HttpClient http)
    {
        _http = http;
    }

    /// <summary>
    /// Relaxed escaping keeps non-ASCII prompt text unescaped in the request body; case-insensitive
    /// matching lets the lowercase choices, delta and content fields of each chunk bind to the
    /// PascalCase properties below.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        PropertyNameCaseInsensitive = true,
    };

    /// <summary>
    /// Minimal shape of one streamed chunk; only the first choice's delta content is ever read, so
    /// any other fields are ignored during deserialization.
    /// </summary>
    private sealed class SseChunk
    {
        public List<SseChoice> Choices { get; set; }
    }

    private sealed class SseChoice
    {
        public SseDelta Delta { get; set; }
    }

    private sealed class SseDelta
    {
        public string Content { get; set; }
    }

    /// <summary>
    /// Translated is keyed by original sentence text rather than by number; Missing is whatever
    /// NumberedProtocol.MapResponse reports as untranslated.
    /// </summary>
    public sealed record TranslateResult(
        Dictionary<string, string> Translated,
        List<SentenceInfo> Missing);

    /// <summary>
    /// Streams a chat completion from an OpenAI-compatible /chat/completions endpoint.
    ///
    /// The model is forced into a JSON object response via response_format so we
    /// don't have to untangle prose around the payload.
    /// </summary>
    public async Task<TranslateResult> TranslateAsync(
        IReadOnlyList<SentenceInfo> sentences,
        string sourceLang,
        string targetLang,
        string apiKey,
        Func<SentenceInfo, string, Task> onSentenceReady,
        Func<SentenceInfo, string, Task> onPartialPreview = null,
        string endpoint = null,
        string model = null,
        CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(apiKey))
            throw new ArgumentException("API key is required.", nameof(apiKey));
        ct.ThrowIfCancellationRequested();

        // --- Instrumentation ---
        var sw = System.Diagnostics.Stopwatch.StartNew();
        Console.WriteLine($"[AIWorker] T+0ms: TranslateAsync started, {sentences.Count} sentences");

        // Null, empty and whitespace-only values all fall back to the same defaults.
        endpoint = string.IsNullOrWhiteSpace(endpoint) ? "https://api.openai.com" : endpoint;
        model = string.IsNullOrWhiteSpace(model) ? "gpt-4o-mini" : model;

        var prompt = NumberedProtocol.BuildPrompt(sentences, sourceLang, targetLang);

        // Keyed by original sentence text with ordinal comparison, so sentences with identical
        // text share one entry.
        var translatedByText = new Dictionary<string, string>(StringComparer.Ordinal);

        var bodyObj = new Dictionary<string, object>
        {
            ["model"] = model,
            ["stream"] = true,
            ["response_format"] = new { type = "json_object" },
            ["messages"] = new[]
            {
                new { role = "system", content = prompt.SystemPrompt },
                new { role = "user", content = prompt.UserPrompt },
            },
        };

        // Models that IsReasoningModel matches are sent no temperature field at all; every other
        // model is sent 0.2.
        if (!IsReasoningModel(model))
        {
            bodyObj["temperature"] = 0.2;
        }

        // Trailing slashes are trimmed first, so an endpoint of "x/" or "x" both yield
        // "x/v1/chat/completions"; an endpoint that already ends in /v1 would get it twice.
        var url = endpoint.TrimEnd('/') + "/v1/chat/completions";

        using var req = new HttpRequestMessage(HttpMethod.Post, url);
        req.Headers.Add("Authorization", $"Bearer {apiKey}");
        req.Content = new StringContent(
            JsonSerializer.Serialize(bodyObj, JsonOptions),
            Encoding.UTF8,
            "application/json");

        Console.WriteLine($"[AIWorker] T+{sw.ElapsedMilliseconds}ms: sending HTTP request to {url}");
        // ResponseHeadersRead returns once headers arrive, which lets the loop below read tokens
        // as they stream instead of waiting for the whole body to be buffered.
        using var res = await _http.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, ct);
        Console.WriteLine($"[AIWorker] T+{sw.ElapsedMilliseconds}ms: response received, status={res.StatusCode}");
        if (!res.IsSuccessStatusCode)
        {
            // If the error body is JSON with error.message, that text is used; otherwise,
            // including non-JSON bodies that land in the catch, only the first 200 characters are
            // kept, so a 500-character page contributes just 200.
            var body = await res.Content.ReadAsStringAsync(ct);
            var errorMsg = $"HTTP {(int)res.StatusCode}: ";
            try
            {
                using var errDoc = JsonDocument.Parse(body);
                if (errDoc.RootElement.TryGetProperty("error", out var errProp) &&
                    errProp.TryGetProperty("message", out var errMsg))
                {
                    errorMsg += errMsg.GetString();
                }
                else
                {
                    errorMsg += body.Length > 200 ? body.Substring(0, 200) : body;
                }
            }
            catch
            {
                errorMsg += body.Length > 200 ? body.Substring(0, 200) : body;
            }
            throw new HttpRequestException(errorMsg, null, res.StatusCode);
        }

        // Two-pass parser state
        var parser = new TwoPassParser();
        // Parser events fire synchronously inside Feed and Flush, where callbacks cannot be
        // awaited, so pairs are queued here and awaited afterwards by FlushPendingAsync in arrival
        // order.
        var pendingPreviews = new List<(string, string)>();
        var pendingAuth = new List<(string, string)>();

        parser.OnPreview += (key, value) => pendingPreviews.Add((key, value));
        parser.OnAuthoritative += (key, value) => pendingAuth.Add((key, value));

        using var stream = await res.Content.ReadAsStreamAsync(ct);
        using var reader = new System.IO.StreamReader(stream);

        var firstChunk = true;
        string line;
        // The loop ends either when the stream closes or at the [DONE] marker; cancellation is
        // checked on every line as well as inside ReadLineAsync.
        while ((line = await reader.ReadLineAsync(ct)) != null)
        {
            ct.ThrowIfCancellationRequested();

            // OpenAI-compatible SSE lines look like `data: {json}` with blank separators and a final `data: [DONE]`.
            if (!line.StartsWith("data: ")) continue;
            if (firstChunk)
            {
                Console.WriteLine($"[AIWorker] T+{sw.ElapsedMilliseconds}ms: first SSE chunk received");
                firstChunk = false;
            }
            // A line "data: {...}" yields "{...}"; lines without the exact "data: " prefix,
            // including blank separators, were skipped above.
            var payload = line.Substring("data: ".Length).Trim();
            if (payload == "[DONE]")
                break;

            try
            {
                var chunk = JsonSerializer.Deserialize<SseChunk>(payload, JsonOptions);
                var token = chunk?.Choices?.FirstOrDefault()?.Delta?.Content;
                // Chunks whose first choice carries no content produce null and feed nothing to
                // the parser.
                if (token == null) continue;
                parser.Feed(token);
                await FlushPendingAsync(pendingPreviews, pendingAuth, prompt, translatedByText,
                    onSentenceReady, onPartialPreview);
            }
            catch (JsonException)
            {
                // Ignore malformed chunks.
            }
        }

        // Flush remaining buffered tokens
        parser.Flush();
        // Drains whatever the final parser.Flush emitted, since no further chunk will trigger a
        // flush.
        await FlushPendingAsync(pendingPreviews, pendingAuth, prompt, translatedByText,
            onSentenceReady, onPartialPreview);

        // Spreads text-keyed results back onto numbers: if numbers "1" and "3" both have text
        // "Hello" and only "1" was answered, both get its translation, so "3" is not left absent.
        var numbered = BuildNumberedFromTranslated(translatedByText, prompt.NumberToSentence);
        var mapped = NumberedProtocol.MapResponse(numbered, prompt.NumberToSentence);
        return new TranslateResult(translatedByText, mapped.Missing);
    }

    /// <summary>
    /// Flush pending previews and authoritative results to callbacks.
    /// </summary>
    private static async Task FlushPendingAsync(
        List<(string Key, string Value)> pendingPreviews,
        List<(string Key, string Value)> pendingAuth,
        NumberedProtocol.PromptResult prompt,
        Dictionary<string, string> translated,
        Func<SentenceInfo, string, Task> onSentenceReady,
        Func<SentenceInfo, string, Task> onPartialPreview)
    {
        // Preview emission
        if (onPartialPreview != null)
        {
            // Previews are mapped only when a preview callback exists, but the list is cleared
            // either way so it cannot grow across chunks.
            foreach (var (key, value) in pendingPreviews)
            {
                var single = NumberedProtocol.MapSinglePair(key, value, prompt.NumberToSentence);
                if (single != null)
                    await onPartialPreview(single.Sentence, value);
            }
        }
        pendingPreviews.Clear();

        foreach (var (key, value) in pendingAuth)
        {
            var single = NumberedProtocol.MapSinglePair(key, value, prompt.NumberToSentence);
            // Keys that MapSinglePair cannot resolve to a sentence are dropped without any
            // callback.
            if (single == null) continue;
            // First authoritative value wins for a given original text; another number whose
            // sentence has identical text does not overwrite it but still gets its onSentenceReady.
            translated.TryAdd(single.OriginalText, value);
            // Callbacks are awaited one at a time; an exception other than JsonException
            // propagates out of TranslateAsync and stops reading the stream.
            await onSentenceReady(single.Sentence, value);
        }
        // Clearing after each drain keeps later flushes from emitting the same pair again.
        pendingAuth.Clear();
    }

    /// <summary>
    /// Build the numbered output dictionary from translated text map.
    /// </summary>
    private static Dictionary<string, string> BuildNumberedFromTranslated(
        Dictionary<string, string> translated,
        Dictionary<string, SentenceInfo> numberToSentence)
    {
        var numbered = new Dictionary<string, string>();
        // Only numbers whose sentence text has a translation get an entry; the rest stay absent.
        foreach (var (num, sentence) in numberToSentence)
        {
            if (translated.TryGetValue(sentence.Text, out var text))
            {
                numbered[num] = text;
            }
        }
        return numbered;
    }

    private static bool IsReasoningModel(string model)
    {
        // Lower-casing makes the check case-insensitive: "O3-mini" becomes "o3-mini" and matches
        // the "o3" prefix, "gpt-5" is matched anywhere in the name, and "gpt-4o" matches neither,
        // so it keeps its temperature.
        var m = model.ToLowerInvariant();
        if (m.StartsWith("o1") || m.StartsWith("o3") || m.StartsWith("o4")) return true;
        if (m.Contains("gpt-5")) return true;
        return false;
    }
}
