/*
 * Renders a display entry as plain text lines: the headword, the source name in brackets, then
 * every block through RenderBlock. Text, raw HTML, list items and table rows each become lines
 * prefixed by two spaces per section nesting level. That level is tracked in _indentLevel, which
 * RenderSection raises and lowers around its children. Groups just concatenate their children, so
 * a group's parts print on separate lines.
 */
using System;
using System.Linq;
using System.Text;

namespace IxvoNo.Lexicon.Display
{
public class PlainTextDisplayRenderer : DisplayRenderer<string>
    {
        /// <summary>
        /// Holds the current section depth between calls, and every render call on this instance
        /// shares it.
        /// </summary>
        private int _indentLevel = 0;

        public override string RenderEntry(LexiconDisplayEntry entry)
        {
            var sb = new StringBuilder();
            sb.AppendLine(entry.HeadWord);
            sb.AppendLine($"[{entry.SourceName}]");
            foreach (var block in entry.Blocks)
            {
                sb.Append(RenderBlock(block));
            }

            return sb.ToString();
        }

        protected override string RenderText(TextBlock block)
        {
            return Indent(block.Content) + Environment.NewLine;
        }

        protected override string RenderSection(SectionBlock block)
        {
            var sb = new StringBuilder();
            // The heading is rendered before the indent rises, so it stays at the section's own
            // level and only the children shift right.
            if (block.Heading != null)
            {
                sb.Append(RenderBlock(block.Heading));
            }

            _indentLevel++;
            foreach (var child in block.Children)
            {
                sb.Append(RenderBlock(child));
            }
            _indentLevel--;

            return sb.ToString();
        }

        protected override string RenderList(ListBlock block)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < block.Items.Count; i++)
            {
                // Ordered lists number from 1, as "1. ", "2. ". Each item is rendered, stripped of
                // the indent and newline it produced, then indented once again with its prefix.
                string prefix = block.Ordered ? $"{i + 1}. " : "- ";
                var itemContent = RenderBlock(block.Items[i]).TrimEnd();
                sb.AppendLine(Indent(prefix + itemContent.TrimStart()));
            }

            return sb.ToString();
        }

        protected override string RenderGroup(GroupBlock block)
        {
            var sb = new StringBuilder();
            foreach (var child in block.Children)
            {
                sb.Append(RenderBlock(child));
            }

            return sb.ToString();
        }

        protected override string RenderTable(TableBlock block)
        {
            // A very simple table renderer.
            var sb = new StringBuilder();
            if (block.Headers != null && block.Headers.Count > 0)
            {
                sb.AppendLine(Indent(string.Join(" | ", block.Headers)));
            }

            foreach (var row in block.Rows)
            {
                var rowContent = row.Select(cell => RenderBlock(cell).Trim());
                sb.AppendLine(Indent(string.Join(" | ", rowContent)));
            }

            return sb.ToString();
        }

        protected override string RenderRawHtml(RawHtmlBlock block)
        {
            // The HTML markup is written out verbatim, tags included.
            return Indent(block.HtmlContent) + Environment.NewLine;
        }

        protected override string RenderUnknownBlock(DisplayBlock block)
        {
            return Indent("[unknown block]") + Environment.NewLine;
        }

        private string Indent(string text)
        {
            // A depth of 2 gives four spaces.
            if (_indentLevel <= 0) return text;
            return new string(' ', _indentLevel * 2) + text;
        }
    }
}
