/*
 * Holds one part of speech with its definitions and converts it to and from a one-line,
 * tab-separated text, where multi-line text holds one such line per part of speech. ToString and
 * Parse mirror each other: the part of speech comes first, then each definition, all joined by
 * tabs.
 */
namespace IxvoNo.Lexicon;

using IxvoNo.Internal.Extensions;
using System.Linq;
using System.Text.Json.Serialization;

public class PosMultipleDef
{
    /// <summary>
    /// Gets or sets a pos content.
    /// </summary>
    [JsonPropertyName("pos")]
    public string? Pos { get; set; }

    /// <summary>
    /// Gets the list of definitions.
    /// </summary>
    [JsonPropertyName("defs")]
    public List<string> Defs { get; set; } = new();

    /// <inheritdoc/>
    public override string ToString()
    {
        // An empty Pos is written as "x". Tabs inside a definition become four spaces and newlines
        // become ";", so the line can be split again: Pos "n." with definitions "cat" and
        // "a(tab)b" gives n., cat and "a    b" joined by tabs.
        string pos = string.IsNullOrEmpty(this.Pos) ? "x" : this.Pos;

        string defsStr = 
            string.Join("\t",
                this.Defs.Select(t => t.Replace("\t", "    ").Replace("\n", ";")
            ));

        return pos + "\t" + defsStr;
    }

    public string ToSimpleString()
    {
        string pos = this.Pos?.ToLowerInvariant() ?? string.Empty;

        // A Pos already ending in a period is kept, otherwise a colon is added: "N." gives the
        // prefix "n. " and "noun" gives "noun: ".
        if (!pos.EndsWith("."))
        {
            pos += ":";
        }

        if (!string.IsNullOrEmpty(pos))
        {
            pos += " ";
        }

        string defsStr =
            string.Join("; ",
                this.Defs.Select(t => t.Replace("\t", ", ").Replace("\n", "; ")
            ));

        return pos + defsStr;
    }
    #region Create

    /// <summary>
    /// Parse one-line natural text to entity.
    /// </summary>
    public static PosMultipleDef Parse(string oneLineText)
    {
        if (string.IsNullOrEmpty(oneLineText))
        {
            return new PosMultipleDef();
        }

        var parts = oneLineText.Split('\t');

        // A line with no tab yields an empty object rather than a Pos with no definitions.
        if (parts.Length < 2)
        {
            return new PosMultipleDef();
        }

        var e = new PosMultipleDef
        {
            Pos = parts[0],
        };

        e.Defs.AddRange(parts.Where((_, i) => i > 0));

        return e;
    }

    /// <summary>
    /// Parse multiple-line natural text to list.
    /// </summary>
    public static IEnumerable<PosMultipleDef> ParseList(string? multipleText)
    {
        if (string.IsNullOrEmpty(multipleText))
        {
            yield break;
        }

        // Lines are parsed lazily, one object per line, so a blank line produces an empty entry.
        var oneLineTexts = multipleText.Split('\n');

        foreach (var text in oneLineTexts)
        {
            yield return Parse(text);
        }
    }

    #endregion
}
