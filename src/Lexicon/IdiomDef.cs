/*
 * Maps an idiom entry from JSON with lowercase keys. A missing blExs key leaves Examples as an
 * empty list rather than null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon;

public class IdiomDef
{
    [JsonPropertyName("title")]
    public string? Title { get; set; }

    [JsonPropertyName("pos")]
    public string? Pos { get; set; }

    [JsonPropertyName("blDef")]
    public BilingualText? BlDef { get; set; } = null;

    [JsonPropertyName("blExs")]
    public List<BilingualText> Examples { get; set; } = [];
}
