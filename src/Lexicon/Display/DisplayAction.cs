namespace IxvoNo.Lexicon.Display;

/// <summary>
/// An action that can be attached to a display block.
/// Actions are serialized into the output for downstream UI frameworks to handle.
/// </summary>
public sealed class DisplayAction
{
    /// <summary>
    /// A free-form string with no validation here; downstream UI handlers decide which kinds they
    /// understand.
    /// </summary>
    public required string Kind { get; init; }
    public string? Label { get; init; }
    public string? Icon { get; init; }
    /// <summary>"inline" | "floating" — controls where the action renders.</summary>
    public string Placement { get; init; } = "inline";
    /// <summary>
    /// Values are strings only; any structured data has to be encoded by the producer.
    /// </summary>
    public Dictionary<string, string>? Params { get; init; }
}
