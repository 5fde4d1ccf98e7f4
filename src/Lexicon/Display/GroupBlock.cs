namespace IxvoNo.Lexicon.Display;

/// <summary>
/// A generic composite block that holds child DisplayBlocks.
/// Used when a block needs a parent but the structure isn't a list, section, or table.
/// </summary>
public sealed class GroupBlock : DisplayBlock
{
    /// <summary>
    /// The HTML renderer renders children in list order inside a div.
    /// </summary>
    public required List<DisplayBlock> Children { get; init; }
}
