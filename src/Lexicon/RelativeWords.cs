namespace IxvoNo.Lexicon;

using System.Text.Json.Serialization;

/// <summary>
/// Headwords grouped under one part of speech, stored under the keys pos and hws.
/// </summary>
public class RelativeWords
{
    [JsonPropertyName("pos")]
    public string Pos { get; set; } = string.Empty;

    /// <summary>
    /// Gets relative words of same pos.
    /// </summary>
    [JsonPropertyName("hws")]
    public List<string> Headwords { get; set; } = new();
}
