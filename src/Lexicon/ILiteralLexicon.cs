namespace IxvoNo.Lexicon;

/// <summary>
/// A dictionary that answers a search string with an HTML page or with plain-text definitions.
/// </summary>
public interface ILiteralLexicon : IDisposable
{
    string ShortName { get; }
    string Name { get; }

    /// <summary>
    /// Shown instead of ShortName where not empty.
    /// </summary>
    string Title { get; set; }

    string FromLangTag { get; }
    string ToLangTag { get; }

    /// <summary>
    /// Returns an empty result (see HtmlResult.IsEmpty) when nothing is found.
    /// </summary>
    HtmlResult LookupHtmlResult(string searchString, string? langCode = null);

    /// <summary>
    /// Returns an empty result (see TextResult.IsEmpty) when nothing is found.
    /// </summary>
    TextResult LookupTextResult(string searchString, string? langCode = null);
}
