/*
 * Defines the common base of every display node: an optional role, metadata, actions and CSS
 * class, with six subclasses registered for JSON.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon.Display;

/// <summary>
/// Serializing through the base type writes this discriminator, e.g. "text" for a TextBlock.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "$type")]
[JsonDerivedType(typeof(TextBlock), "text")]
[JsonDerivedType(typeof(SectionBlock), "section")]
[JsonDerivedType(typeof(ListBlock), "list")]
[JsonDerivedType(typeof(GroupBlock), "group")]
[JsonDerivedType(typeof(TableBlock), "table")]
[JsonDerivedType(typeof(RawHtmlBlock), "rawHtml")]
public abstract class DisplayBlock
{
    /// <summary>Semantic role: "headword", "pos", "definition", "etymology", etc.</summary>
    public string? Role { get; init; }
    public Dictionary<string, string>? Metadata { get; init; }
    public List<DisplayAction>? Actions { get; init; }
    public string? CssClass { get; init; }
}
