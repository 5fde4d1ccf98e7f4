/*
 * Turns a display entry into one HTML string. The article wrapper carries the entry's source and
 * language tags, and each block goes through the base dispatcher, so sections, groups, lists and
 * table cells call back into RenderBlock for their children. Block elements get classes from role
 * and CssClass plus data-* attributes from metadata. Text, headers and attribute values are
 * HTML-encoded, while raw HTML content and embedded CSS are written as given.
 */
using System.Text;
using System.Web;

namespace IxvoNo.Lexicon.Display;

/// <summary>
/// Renders a LexiconDisplayEntry to an HTML string.
/// </summary>
public class HtmlDisplayRenderer : DisplayRenderer<string>
{
    /// <summary>
    /// Grows on every RawHtml block that has CSS and is never reset, so scope class names stay
    /// distinct across all entries rendered by one instance, e.g. lex-scope-0, then lex-scope-1.
    /// </summary>
    private int _scopeCounter;

    public override string RenderEntry(LexiconDisplayEntry entry)
    {
        var sb = new StringBuilder();
        sb.Append("<article class=\"lexicon-entry\"");
        sb.Append($" data-source=\"{Encode(entry.SourceId)}\"");
        sb.Append($" data-lang-from=\"{Encode(entry.FromLangTag)}\"");
        sb.Append($" data-lang-to=\"{Encode(entry.ToLangTag)}\"");
        sb.Append('>');

        foreach (var block in entry.Blocks)
        {
            sb.Append(RenderBlock(block));
        }

        sb.Append("</article>");
        return sb.ToString();
    }

    // --- Block renderers ---

    protected override string RenderText(TextBlock block)
    {
        var tag = "span";
        var classes = BuildCssClasses(block);

        // Flags combine, so a Bold|Muted block gets both lex-bold and lex-muted after its role and
        // CssClass classes.
        if (block.Emphasis.HasFlag(TextEmphasis.Bold)) classes.Add("lex-bold");
        if (block.Emphasis.HasFlag(TextEmphasis.Italic)) classes.Add("lex-italic");
        if (block.Emphasis.HasFlag(TextEmphasis.Small)) classes.Add("lex-small");
        if (block.Emphasis.HasFlag(TextEmphasis.Muted)) classes.Add("lex-muted");

        return $"<{tag}{ClassAttr(classes)}{DataAttrs(block)}>{Encode(block.Content)}</{tag}>";
    }

    protected override string RenderSection(SectionBlock block)
    {
        var sb = new StringBuilder();
        var classes = BuildCssClasses(block);

        sb.Append($"<section{ClassAttr(classes)}{DataAttrs(block)}>");

        if (block.Heading != null)
        {
            // The heading is itself a block, rendered through the dispatcher and wrapped in h3
            // before the children.
            sb.Append($"<h3>{RenderBlock(block.Heading)}</h3>");
        }

        foreach (var child in block.Children)
        {
            sb.Append(RenderBlock(child));
        }

        sb.Append("</section>");
        return sb.ToString();
    }

    protected override string RenderList(ListBlock block)
    {
        var tag = block.Ordered ? "ol" : "ul";
        var classes = BuildCssClasses(block);
        var sb = new StringBuilder();

        sb.Append($"<{tag}{ClassAttr(classes)}{DataAttrs(block)}>");
        foreach (var item in block.Items)
        {
            // Each item gets its own li, so a ListBlock item produces a nested list inside it.
            sb.Append($"<li>{RenderBlock(item)}</li>");
        }
        sb.Append($"</{tag}>");

        return sb.ToString();
    }

    protected override string RenderGroup(GroupBlock block)
    {
        var sb = new StringBuilder();
        var classes = BuildCssClasses(block);

        sb.Append($"<div{ClassAttr(classes)}{DataAttrs(block)}>");
        foreach (var child in block.Children)
        {
            sb.Append(RenderBlock(child));
        }
        sb.Append("</div>");

        return sb.ToString();
    }

    protected override string RenderTable(TableBlock block)
    {
        var sb = new StringBuilder();
        var classes = BuildCssClasses(block);

        sb.Append($"<table{ClassAttr(classes)}{DataAttrs(block)}>");

        // Header strings are encoded as text, while each body cell is a full block; the thead is
        // left out when Headers is null or empty.
        if (block.Headers is { Count: > 0 })
        {
            sb.Append("<thead><tr>");
            foreach (var h in block.Headers)
            {
                sb.Append($"<th>{Encode(h)}</th>");
            }
            sb.Append("</tr></thead>");
        }

        sb.Append("<tbody>");
        foreach (var row in block.Rows)
        {
            sb.Append("<tr>");
            foreach (var cell in row)
            {
                sb.Append($"<td>{RenderBlock(cell)}</td>");
            }
            sb.Append("</tr>");
        }
        sb.Append("</tbody></table>");

        return sb.ToString();
    }

    protected override string RenderRawHtml(RawHtmlBlock block)
    {
        var sb = new StringBuilder();
        var classes = BuildCssClasses(block);

        if (!string.IsNullOrEmpty(block.EmbeddedCss))
        {
            // E.g. EmbeddedCss "color:red" on the first such block yields the rule .lex-scope-0
            // {color:red} and adds lex-scope-0 to the div, so the declarations target only this
            // wrapper; the doubled braces in the format string emit single literal braces.
            var scopeClass = $"lex-scope-{_scopeCounter++}";
            classes.Add(scopeClass);
            sb.Append($"<style>.{scopeClass} {{{block.EmbeddedCss}}}</style>");
        }

        sb.Append($"<div{ClassAttr(classes)}{DataAttrs(block)}>");
        sb.Append(block.HtmlContent);
        sb.Append("</div>");

        return sb.ToString();
    }

    protected override string RenderUnknownBlock(DisplayBlock block)
    {
        var classes = BuildCssClasses(block);
        classes.Add("lex-unknown");
        // Only classes are written here, with no data-* attributes and no content from the block.
        return $"<div{ClassAttr(classes)}>[unknown block]</div>";
    }

    // --- Helpers ---

    /// <summary>Builds CSS class list from block's Role and CssClass string.</summary>
    private static List<string> BuildCssClasses(DisplayBlock block)
    {
        var classes = new List<string>();
        // A role "headword" becomes the class lex-role-headword; CssClass is added unchanged and
        // may itself hold several space-separated names.
        if (!string.IsNullOrEmpty(block.Role)) classes.Add("lex-role-" + block.Role);
        if (!string.IsNullOrEmpty(block.CssClass)) classes.Add(block.CssClass);
        return classes;
    }

    /// <summary>Renders a <c> class="..."</c> attribute if list is non-empty.</summary>
    private static string ClassAttr(List<string> classes)
        => classes.Count > 0 ? $" class=\"{Encode(string.Join(' ', classes))}\"" : string.Empty;

    /// <summary>Renders data-* attributes from Metadata dictionary.</summary>
    private static string DataAttrs(DisplayBlock block)
    {
        if (block.Metadata is not { Count: > 0 }) return string.Empty;

        var sb = new StringBuilder();
        foreach (var (k, v) in block.Metadata)
        {
            // Both key and value are HTML-encoded; keys containing whitespace, '=' or '/' are
            // skipped since they cannot form a single attribute name.
            if (k.Any(c => char.IsWhiteSpace(c) || c is '=' or '/')) continue;
            // A placeholder made by DisplayBlockJsonConverter gets data-original-type and
            // data-original-json attributes this way.
            sb.Append($" data-{Encode(k)}=\"{Encode(v)}\"");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Null becomes the empty string, so missing tags render as empty attributes rather than
    /// failing.
    /// </summary>
    private static string Encode(string? value)
        => HttpUtility.HtmlEncode(value ?? string.Empty);
}
