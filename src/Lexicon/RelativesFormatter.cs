/*
 * Renders the synonyms, antonyms and collocates stored as JSON in a lemma's Def into one HTML
 * group. Each list becomes a titled section only when it produces markup. Within a section, each
 * RelativeWords contributes its encoded part of speech followed by its encoded headwords, each
 * ending in "; ".
 */
namespace IxvoNo.Lexicon;

using IxvoNo.Internal;
using IxvoNo.Internal.DataStore;
using IxvoNo.Internal.Extensions;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

public class RelativesFormatter : ILemmaEntityFormatter<LemmaEntity>
{
    public string Format(LemmaEntity entity)
    {
        if (entity.IsNullOrEmpty())
        {
            return string.Empty;
        }

        // Deserialization errors are not caught here, so JsonSerializer's exception reaches the
        // caller; a JSON null gives an empty Relatives with no sections.
        var relatives = JsonSerializer.Deserialize<Relatives>(entity.Def ?? string.Empty, JsonSerializerOptionsEx.Default)
            ?? new Relatives();

        var sb = new StringBuilder();

        sb.Append("<div class='inline-group'>");
        AppendTitle("Synonyms", relatives.Synonyms);
        AppendTitle("Antonyms", relatives.Antonyms);
        AppendTitle("Collocates", relatives.Collocates);
        sb.Append("</div>");

        return sb.ToString();

        // Leaves out the title and content entirely when the list produces no markup, so an entity
        // with no relatives yields only the empty outer div.
        void AppendTitle(string title, IReadOnlyList<RelativeWords> relativeWords)
        {
            string html = FormatRelativeWords(relativeWords);

            if (!string.IsNullOrEmpty(html))
            {
                sb.Append("<div class='inline-group-title'>").Append(title).Append("</div>");
                sb.Append("<div class='inline-group-content'>").Append(html).Append("</div>");
            }
        }
    }

    /// <summary>
    /// Returns an empty string for a null or empty list, which is the signal AppendTitle uses to
    /// omit the section.
    /// </summary>
    private string FormatRelativeWords(IReadOnlyList<RelativeWords> relativeWords)
    {
        if (relativeWords is null || !relativeWords.Any())
        {
            return string.Empty;
        }

        var sb = new StringBuilder();

        foreach (var rw in relativeWords)
        {
            sb.Append("<div class='pos'>").Append(WebUtility.HtmlEncode(rw.Pos))
                .Append("</div> ");

            foreach (var headWord in rw.Headwords)
            {
                sb.Append("<div class='rel-word'>")
                    .Append(WebUtility.HtmlEncode(headWord))
                    .Append("</div>; ");
            }
        }

        return sb.ToString();
    }
}
