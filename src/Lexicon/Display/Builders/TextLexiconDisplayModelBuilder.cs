/*
 * Wraps a lexicon's HTML lookup result in a display entry with one "text-entry" raw HTML block,
 * and returns null for the empty result. The source name falls back from Title to Name when Title
 * is null or empty.
 */
namespace IxvoNo.Lexicon.Display.Builders;
public class TextLexiconDisplayModelBuilder : IDisplayModelBuilder
{
    public LexiconDisplayEntry? Build(string searchString, ILiteralLexicon lexicon)
    {
        HtmlResult result = lexicon.LookupHtmlResult(searchString);
        if (result == HtmlResult.Empty)
        {
            return null;
        }

        return new LexiconDisplayEntry
         {
             HeadWord = result.HeadWord,
             SourceId = lexicon.ShortName,
             SourceName = !string.IsNullOrEmpty(lexicon.Title) ? lexicon.Title : lexicon.Name,
             FromLangTag = lexicon.FromLangTag,
             ToLangTag = lexicon.ToLangTag,
             Blocks = [new RawHtmlBlock { Role = "text-entry", HtmlContent = result.HtmlContent }]
         };
    }
}
