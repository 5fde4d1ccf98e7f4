/*
 * One word with its lemma, part of speech, pronunciation and per-language translations, serialized
 * under short JSON names.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Article;

public class MlWord
{
    [JsonPropertyName("word")]
    public string? Word { get; set; }

    [JsonPropertyName("lemma")]
    public string? Lemma { get; set; }

    [JsonPropertyName("pos")]
    public string? Pos { get; set; }

    [JsonPropertyName("ipa")]
    public string? Ipa { get; set; }

    /// <summary>
    /// Not serialized. It is true when there are no translations, whatever the other fields hold.
    /// </summary>
    [JsonIgnore]
    public bool IsEmpty => Translations.Count == 0;

    [JsonPropertyName("txts")]
    public List<LangText> Translations { get; set; } = new();
}
