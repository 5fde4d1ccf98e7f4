using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using IxvoNo.Internal;
using IxvoNo.Internal.DataStore;

namespace IxvoNo.Lexicon;

/// <summary>
/// Formats a LemmaEntity's inflection JSON into an HTML string.
/// </summary>
public class InflectionFormatter : ILemmaEntityFormatter<LemmaEntity>
{
    public string Format(LemmaEntity entity)
    {
        // Def is read as a JSON list of inflections; an empty Def or a JSON null gives an empty
        // list and just the wrapping div.
        if (entity.IsNullOrEmpty()) return string.Empty;
        var inflections = (string.IsNullOrEmpty(entity.Def)
            ? null
            : JsonSerializer.Deserialize<List<Inflection>>(entity.Def, JsonSerializerOptionsEx.Default)) ?? new List<Inflection>();

        var sb = new StringBuilder();
        sb.Append("<div class='inline-group-content'>");
        foreach (var infl in inflections)
        {
            // Type and headword are appended without HTML encoding.
            sb.Append("<div class='inline-title'>").Append(infl.Type).Append("</div> ");
            sb.Append("<div class='word'>").Append(infl.Headword).Append("</div>; ");
        }
        sb.Append("</div>");

        return sb.ToString();
    }
}


/// <summary>
/// A single inflection form (e.g. past-tense-verb: "vendre").
/// </summary>
public class Inflection
{
    /// <summary>Short type code (e.g. "past-tense-verb").</summary>
    [JsonPropertyName("t")]
    public string Type { get; set; }

    /// <summary>Inflected headword.</summary>
    [JsonPropertyName("hw")]
    public string Headword { get; set; }

    /// <summary>Deep clone.</summary>
    public Inflection Clone() => new()
    {
        Type = Type,
        Headword = Headword
    };
}
