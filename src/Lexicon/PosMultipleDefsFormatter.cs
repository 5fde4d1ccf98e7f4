namespace IxvoNo.Lexicon;

using IxvoNo.Internal.DataStore;
using System.Linq;
using System.Net;
using System.Text;

/// <summary>
/// Renders a lemma's Def text, parsed by PosMultipleDef.ParseList, as HTML with one row per part of
/// speech and one numbered line per definition. The part of speech appears only beside the first
/// definition, and later lines get an empty column in its place. Part-of-speech and definition text
/// are HTML-encoded.
/// </summary>
public class PosMultipleDefsFormatter : 
    ILemmaEntityFormatter<LemmaEntity>
{
    public string Format(LemmaEntity entity)
    {
        // Entities for which IsNullOrEmpty holds render as an empty string.
        if (entity.IsNullOrEmpty())
        {
            return string.Empty;
        }

        var sb = new StringBuilder();

        var posDefs = PosMultipleDef.ParseList(entity.Def).ToList();

        for (int i = 0; i < posDefs.Count; i++)
        {
            sb.Append("<div class='row' style='margin-bottom:0.5em !important;'>");

            var posDef = posDefs[i];

            for (int j = 0; j < posDef.Defs.Count; j++)
            {
                string posStr = j == 0 ? 
                    "<div class='col s1 deep-orange-text'>" + WebUtility.HtmlEncode(posDef.Pos) + "</div>" : 
                    "<div class='col s1'></div>";
                
                string text = WebUtility.HtmlEncode(posDef.Defs[j]);
                // Definitions are numbered from 1, so the third definition shows "3. ".
                string prefix = posDef.Defs.Count == 0 ? string.Empty : $"{j + 1}. ";

                string posHtml = 
                    $"{posStr}" +
                    $"<div class='col s1'>{prefix}</div>" +
                    $"<div class='col s10'>{text}</div>";

                sb.Append(posHtml);
            }

            sb.Append("</div>");
        }

        return sb.ToString();
    }
}
