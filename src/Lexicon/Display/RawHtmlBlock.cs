namespace IxvoNo.Lexicon.Display
{
/// <summary>
/// Carries markup as is, for renderers that can show HTML.
/// </summary>
public sealed class RawHtmlBlock : DisplayBlock
    {
        /// <summary>The raw HTML content.</summary>
        public required string HtmlContent { get; init; }

        /// <summary>Optional embedded CSS that scopes with the HTML content.</summary>
        public string? EmbeddedCss { get; init; }
    }
}
