/*
 * JSON shape of one verbose definition: a cmp string, lists of bilingual titles, definitions and
 * examples, and a list of part-of-speech strings; every list starts empty.
 */
namespace IxvoNo.Lexicon;

using System.Text.Json.Serialization;

public class VerboseDef
{
    [JsonPropertyName("cmp")]
    public string? Compile { get; set; }

    [JsonPropertyName("blTitles")]
    public List<BilingualText> BlTitles { get; set; } = new();

    [JsonPropertyName("poses")]
    public List<string> Poses { get; set; } = new();

    [JsonPropertyName("blDefs")]
    public List<BilingualText> BlDefs { get; set; } = new();

    [JsonPropertyName("blExs")]
    public List<BilingualText> BlExamples { get; set; } = new();
}
