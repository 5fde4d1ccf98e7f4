namespace IxvoNo.Lexicon;

using System.Text.Json.Serialization;

/// <summary>
/// The JSON keys are fixed by the attributes, so renaming the properties does not change the stored
/// form.
/// </summary>
public class PosVerboseDef
{
    /// <summary>
    /// Gets or sets a pos content.
    /// </summary>
    [JsonPropertyName("pos")]
    public string? Pos { get; set; }

    [JsonPropertyName("vbDefs")]
    public List<VerboseDef> VerboseDefs { get; set; } = new();

    [JsonPropertyName("idmDefs")]
    public List<IdiomDef> IdiomDefs { get; set; } = new();
}
