namespace IxvoNo.Lexicon;

using IxvoNo.Internal.DataStore;
using IxvoNo.Internal.Extensions;
using System.Text.Json.Serialization;

/// <summary>
/// The single-letter keys s, a and c are the stored format. Each list defaults to empty, so a
/// missing key gives no entries.
/// </summary>
public class Relatives
{
    /// <summary>
    /// Gets sorted by freq count descending.
    /// </summary>
    [JsonPropertyName("s")]
    public IReadOnlyList<RelativeWords> Synonyms { get; set; } = Array.Empty<RelativeWords>();

    /// <summary>
    /// Gets sorted by freq count descending.
    /// </summary>
    [JsonPropertyName("a")]
    public IReadOnlyList<RelativeWords> Antonyms { get; set; } = Array.Empty<RelativeWords>();

    /// <summary>
    /// Gets sorted by freq count descending.
    /// </summary>
    [JsonPropertyName("c")]
    public IReadOnlyList<RelativeWords> Collocates { get; set; } = Array.Empty<RelativeWords>();
}
