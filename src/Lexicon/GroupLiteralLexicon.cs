/*
 * Combines several lexicons into one. A lookup goes to each child in list order, and the empty
 * answers are dropped. HTML answers are merged into one list with a caption per lexicon, and text
 * answers into one definition list. Disposing the group disposes every child.
 */
namespace IxvoNo.Lexicon;

public class GroupLiteralLexicon : ILiteralLexicon
{
    public List<ILiteralLexicon>? Lexicons { get; set; }

    public void Dispose()
    {
        if (Lexicons != null)
            foreach (var item in Lexicons)
                item.Dispose();
    }

    public string ShortName { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string FromLangTag { get; set; } = string.Empty;
    public string ToLangTag { get; set; } = string.Empty;

    public HtmlResult LookupHtmlResult(string searchString, string? langCode = null)
    {
        if (string.IsNullOrWhiteSpace(searchString))
        {
            return HtmlResult.Empty;
        }

        // A group with no child list answers every lookup with an empty result.
        if (Lexicons == null)
            return HtmlResult.Empty;

        var validResults = new List<KeyValuePair<ILiteralLexicon, HtmlResult>>();
        foreach (var lexicon in Lexicons)
        {
            var result = lexicon.LookupHtmlResult(searchString, langCode);
            // HtmlResult.Empty is a fresh instance, so it is the value equality of == that drops
            // results whose headword and content are both empty.
            if (!(result == HtmlResult.Empty))
                validResults.Add(new KeyValuePair<ILiteralLexicon, HtmlResult>(lexicon, result));
        }

        // The merged result's headword is the trimmed search string, not any child's headword.
        return WrapResults(searchString.Trim(), validResults);
    }

    public TextResult LookupTextResult(string searchString, string? langCode = null)
    {
        if (string.IsNullOrWhiteSpace(searchString))
        {
            return TextResult.Empty;
        }

        if (Lexicons == null)
            return TextResult.Empty;

        var headword = string.Empty;
        var allDefinations = new List<string>();
        foreach (var lexicon in Lexicons)
        {
            var result = lexicon.LookupTextResult(searchString, langCode);
            if (!result.IsEmpty())
            {
                // Each non-empty headword overwrites the previous one, so the final headword comes
                // from the last lexicon in the list that gave one. Definitions are appended in
                // list order.
                if (!string.IsNullOrEmpty(result.HeadWord))
                    headword = result.HeadWord;

                allDefinations.AddRange(result.Definitions);
            }
        }

        return  new TextResult(headword, allDefinations);
    }

    private HtmlResult WrapResults(string headword, List<KeyValuePair<ILiteralLexicon, HtmlResult>> results)
    {
        // When no lexicon matched, the result is HtmlResult.Empty rather than an empty list.
        if (results.Count == 0)
            return HtmlResult.Empty;

        var hb = new HtmlResult.Builder();
        hb.HeadWord = headword;

        hb.HtmlContent = $"<ul>";

        foreach (var item in results)
        {
            var lexicon = item.Key;
            // A lexicon with no Title is captioned by its ShortName.
            var lexiconName = string.IsNullOrEmpty(lexicon.Title) ? lexicon.ShortName : lexicon.Title;
            var definition = item.Value.HtmlContent;
            hb.HtmlContent += $"<li class='lexicon'><div class='lexicon-name'>{lexiconName}</div><div>{definition}</div></li>";
        }

        hb.HtmlContent += "</ul>";
        return hb.Build();
    }
}
