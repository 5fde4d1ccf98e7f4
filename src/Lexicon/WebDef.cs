/*
 * JSON shape of one web definition: an optional Href, a definition string and a detail HTML
 * string, both strings defaulting to empty.
 */
namespace IxvoNo.Lexicon;

using System.Text.Json.Serialization;

public class WebDef
{
    [JsonPropertyName("href")]
    public Href? Href { get; set; }

    [JsonPropertyName("def")]
    public string Def { get; set; } = string.Empty;

    [JsonPropertyName("html")]
    public string DetailHtml { get; set; } = string.Empty;
}
