/*
 * Parses a streamed JSON text in two ways at once: each chunk goes to PreviewParser, whose partial
 * and complete values are raised as OnPreview, and is appended to a buffer that Utf8JsonReader
 * re-reads from the start on every Feed. The second pass raises OnAuthoritative once per property
 * name, for string values only, once the whole string token has arrived. Flush repeats that pass
 * with the buffer treated as final, and Reset clears all state for a new stream.
 */
using System.Text;
using System.Text.Json;

namespace IxvoNo.Translation;

/// <summary>
/// JSON ストリームの Preview 解析 + 確定解析を両立する。
/// Feed で PreviewParser と Utf8JsonReader による途中解析、Flush で最終ブロックとして解析する。
/// </summary>
public sealed class TwoPassParser
{
    private readonly PreviewParser _preview = new();
    private readonly StringBuilder _buffer = new();
    /// <summary>
    /// Since the whole buffer is re-read on every Feed, this set keeps a value from being raised
    /// twice; a repeated name later in the stream is never raised.
    /// </summary>
    private readonly HashSet<string> _emittedAuthKeys = new(StringComparer.Ordinal);
    private JsonReaderState _jsonState = new(new JsonReaderOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
    private byte[] _leftover = Array.Empty<byte>();

    public event Action<string, string>? OnPreview;
    public event Action<string, string>? OnAuthoritative;

    public TwoPassParser()
    {
        _preview.OnPartialValue += (k, v) => OnPreview?.Invoke(k, v);
        _preview.OnPairComplete += (k, v) => OnPreview?.Invoke(k, v);
    }

    public void Feed(string chunk)
    {
        _preview.Feed(chunk);
        _buffer.Append(chunk);
        TryAuthoritativeParse(isFinal: false);
    }

    public void Flush()
    {
        TryAuthoritativeParse(isFinal: true);
    }

    public void Reset()
    {
        _preview.Reset();
        _buffer.Clear();
        _emittedAuthKeys.Clear();
        _jsonState = new JsonReaderState(new JsonReaderOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
        _leftover = Array.Empty<byte>();
    }

    private void TryAuthoritativeParse(bool isFinal)
    {
        var full = _buffer.ToString();
        var utf8 = Encoding.UTF8.GetBytes(full);
        // A fresh reader state each time, because parsing always restarts at the first byte of the
        // buffer.
        var state = new JsonReaderState(new JsonReaderOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });

        string? lastKey = null;
        try
        {
            // With isFinal false an unfinished token makes Read return false instead of throwing,
            // so only completed strings are emitted; with isFinal true an incomplete document
            // throws JsonException, caught below.
            var reader = new Utf8JsonReader(utf8, isFinal, state);
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.PropertyName:
                        lastKey = reader.GetString();
                        break;
                    case JsonTokenType.String:
                        if (lastKey is not null)
                        {
                            var value = reader.GetString()!;
                            if (!_emittedAuthKeys.Contains(lastKey))
                            {
                                _emittedAuthKeys.Add(lastKey);
                                OnAuthoritative?.Invoke(lastKey, value);
                            }
                            lastKey = null;
                        }
                        break;
                    default:
                        // Any other token, such as a number, bool or array start, clears the
                        // pending name, so strings inside an array are not paired with the array's
                        // property.
                        if (reader.TokenType != JsonTokenType.StartObject
                            && reader.TokenType != JsonTokenType.EndObject)
                            lastKey = null;
                        break;
                }
            }
        }
        catch (JsonException) { /* JSON 不完全は Feed 中に正常発生 */ }
    }
}
