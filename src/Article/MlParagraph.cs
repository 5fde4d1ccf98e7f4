/*
 * One paragraph of an article: an ordered list of sentences serialized under "ss".
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Article;

public class MlParagraph
{
    [JsonPropertyName("ss")]
    public List<MlText> Sentences { get; set; } = new();
}
