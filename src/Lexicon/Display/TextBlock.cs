namespace IxvoNo.Lexicon.Display
{
/// <summary>
/// Emphasis is a flag set that is combined with the | operator.
/// </summary>
public sealed class TextBlock : DisplayBlock
    {
        /// <summary>The text content.</summary>
        public required string Content { get; init; }

        /// <summary>Optional emphasis flags.</summary>
        public TextEmphasis Emphasis { get; init; }
    }
}
