/*
 * Reads display blocks from JSON by looking up the "$type" value in a case-insensitive table and
 * deserializing to the matched subclass. Any other value becomes a placeholder RawHtmlBlock that
 * keeps the original type and JSON in its metadata, so one unreadable node does not fail the whole
 * read. Serialize writes blocks back through the base type.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon.Display;

/// <summary>
/// Dispatches JSON deserialization of DisplayBlock subtypes based on the "$type" discriminator property.
/// Handles unknown types gracefully by returning a RawHtmlBlock with placeholder content.
/// </summary>
public static class DisplayBlockJsonConverter
{
    /// <summary>
    /// Keys match case-insensitively, so "TEXT" or "RawHTML" resolve the same as "text" and
    /// "rawHtml".
    /// </summary>
    private static readonly Dictionary<string, Type> TypeMap = new(StringComparer.OrdinalIgnoreCase)
    {
        ["text"] = typeof(TextBlock),
        ["section"] = typeof(SectionBlock),
        ["list"] = typeof(ListBlock),
        ["group"] = typeof(GroupBlock),
        ["table"] = typeof(TableBlock),
        ["rawHtml"] = typeof(RawHtmlBlock),
    };

    public static DisplayBlock Deserialize(string json, JsonSerializerOptions? options = null)
    {
        using var doc = JsonDocument.Parse(json);
        return Deserialize(doc.RootElement, options);
    }

    public static DisplayBlock Deserialize(JsonElement element, JsonSerializerOptions? options = null)
    {
        // GetString returns null for a JSON null and throws if "$type" holds a number, object or
        // other non-string; a missing property also yields null and takes the placeholder path.
        var discriminator = element.TryGetProperty("$type", out var discProp)
            ? discProp.GetString()
            : null;

        if (discriminator != null && TypeMap.TryGetValue(discriminator, out var type))
        {
            return (DisplayBlock)JsonSerializer.Deserialize(element.GetRawText(), type, options)!;
        }

        // Unknown type — produce a RawHtmlBlock with placeholder so the tree still renders
        var rawJson = element.GetRawText();
        return new RawHtmlBlock
        {
            Role = "unknown-block",
            HtmlContent = $"<!-- unknown display block: {System.Net.WebUtility.HtmlEncode(discriminator)} -->",
            Metadata = new Dictionary<string, string>
            {
                ["original-type"] = discriminator ?? "null",
                ["original-json"] = rawJson,
            }
        };
    }

    public static string Serialize(DisplayBlock block, JsonSerializerOptions? options = null)
        => JsonSerializer.Serialize(block, options);

    public static bool IsKnownType(string? discriminator)
        => discriminator != null && TypeMap.ContainsKey(discriminator);
}
