/*
 * Renders a lite lemma as HTML: a first row with the available US and UK phonetics and the
 * frequency rank, then a second row listing each part of speech followed by its definitions.
 * Definitions are parsed straight from Def for this output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IxvoNo.Internal;
using IxvoNo.Internal.DataStore;

// ReSharper disable PossibleMultipleEnumeration

namespace IxvoNo.Lexicon;

/// <summary>
/// Lite lemma entity formatter.
/// </summary>
public class LiteLemmaEntityFormatter : ILemmaEntityFormatter<LiteLemmaEntity>
{
    public string Format(LiteLemmaEntity entity)
    {
        if (entity.IsNullOrEmpty()) return string.Empty;

        var sb = new StringBuilder();

        // Phonetics
        sb.Append("<div class='row'>");
        sb.Append("<div class='left'>");
        // Each phonetic block appears only when its value is non-empty; PhoneticA is labelled US
        // and PhoneticB is labelled UK.
        if (!string.IsNullOrEmpty(entity.PhoneticA))
            sb.Append("<div class='phonetic'>")
                .Append("<div class='phonetic-label'>US</div>")
                .Append("[")
                .Append("<div class='phonetic-content'>")
                .Append(entity.PhoneticA)
                .Append("</div>")
                .Append("]")
                .Append("</div>");

        if (!string.IsNullOrEmpty(entity.PhoneticB))
            sb.Append(" <div class='phonetic'>")
                .Append("<div class='phonetic-label'>UK</div>")
                .Append("[")
                .Append("<div class='phonetic-content'>")
                .Append(entity.PhoneticB)
                .Append("</div>")
                .Append("]")
                .Append("</div>");

        sb.Append("</div>");

        // The rank is always written, including 0 for entries that stored none.
        sb.Append("<div class='freq-rank right'>")
            .Append("Rank: ")
            .Append(entity.FreqRank)
            .Append("</div>");

        // End phonetics
        sb.Append("</div>");

        // Defs
        var defs = PosMultipleDef.ParseList(entity.Def).ToList();
        // Def is parsed directly rather than through PosMultipleDefs, so Web entries are kept here
        // even when other entries exist.
        var strDefs = FormatDefs(defs);
        sb.Append(strDefs);

        return sb.ToString();
    }

    /// <summary>
    /// All parts of speech share one row: each POS label is followed by its definitions, and each
    /// definition is wrapped with a trailing "; ".
    /// </summary>
    private string FormatDefs(IReadOnlyList<PosMultipleDef> posMultipleDefs)
    {
        var sb = new StringBuilder();

        sb.Append("<div class='row'>");

        foreach (var posDef in posMultipleDefs)
        {
            sb.Append("<div class='pos'>")
                .Append(posDef.Pos)
                .Append("</div>");

            foreach (var dt in posDef.Defs)
            {
                sb.Append("<div class='word'>")
                    .Append(dt)
                    .Append("; ")
                    .Append("</div>");
            }
        }

        sb.Append("</div>");

        return sb.ToString();
    }
}
