/*
 * JSON root holding a "words" array, which defaults to an empty array.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Article;

public class MlWordWrapper
{
    [JsonPropertyName("words")]
    public MlWord[] Words { get; set; } = Array.Empty<MlWord>();
}
