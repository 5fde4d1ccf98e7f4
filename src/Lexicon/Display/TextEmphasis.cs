namespace IxvoNo.Lexicon.Display;

/// <summary>
/// Emphasis flags of a TextBlock; they combine with the | operator.
/// </summary>
[Flags]
public enum TextEmphasis
{
    None = 0,
    Bold = 1,
    Italic = 2,
    Small = 4,
    Muted = 8,
}
