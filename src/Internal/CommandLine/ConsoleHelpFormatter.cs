using System.Text;

namespace IxvoNo.Internal.CommandLine;

/// <summary>
/// Lays out help text for a fixed-width console: word wrapping and two-column rows.
/// </summary>
internal static class ConsoleHelpFormatter
{
    /// <summary>
    /// One row of help: a header and its text, or a separator line.
    /// </summary>
    public class HelpRow
    {
        public string Header { get; set; } = string.Empty;

        public string Text { get; set; } = string.Empty;

        public bool IsSeparator { get; set; }

        /// <summary>
        /// The character a separator line is drawn with; none gives a blank line.
        /// </summary>
        public char? SeparatorChar { get; set; }
    }

    public static void WriteWordWrapped(StringBuilder sb, string text, int left, int width)
    {
        WriteWordWrapped(sb, text.Split([' ', '\t', '\r', '\n'], StringSplitOptions.RemoveEmptyEntries), left, width);
    }

    /// <summary>
    /// Writes the words in lines of at most width characters. The first line continues where the
    /// builder stands; each further line is indented by left spaces.
    /// </summary>
    public static void WriteWordWrapped(StringBuilder sb, IEnumerable<string> words, int left, int width)
    {
        var lineLength = 0;
        foreach (var word in words)
        {
            if (lineLength > 0 && lineLength + 1 + word.Length > width)
            {
                sb.AppendLine();
                sb.Append(' ', left);
                lineLength = 0;
            }
            if (lineLength > 0)
            {
                sb.Append(' ');
                lineLength++;
            }
            sb.Append(word);
            lineLength += word.Length;
        }
    }

    /// <summary>
    /// Writes the rows in two columns: headers padded to the widest one, texts wrapped in the
    /// width left over.
    /// </summary>
    public static void WriteRows(StringBuilder sb, IList<HelpRow> rows, int maxWidth)
    {
        var headerWidth = rows.Where(r => !r.IsSeparator).Select(r => r.Header.Length).DefaultIfEmpty(0).Max() + 2;
        var textWidth = Math.Max(maxWidth - headerWidth, 10);
        foreach (var row in rows)
        {
            if (row.IsSeparator)
            {
                if (row.SeparatorChar is { } c)
                    sb.Append(c, maxWidth);
                sb.AppendLine();
                continue;
            }
            sb.Append(row.Header.PadRight(headerWidth));
            WriteWordWrapped(sb, row.Text, headerWidth, textWidth);
            sb.AppendLine();
        }
    }
}
