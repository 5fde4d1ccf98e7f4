/*
 * Appends HTML markup to a StringBuilder as raw text, with each method returning the same builder
 * for chaining. Content and class names are inserted without HTML encoding. The div and span
 * helpers delegate to the generic tag methods, which share one class-attribute rule. The Start/End
 * pairs let callers write nested markup piece by piece, and EncloseIn wraps everything already in
 * the builder.
 */
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace IxvoNo.Internal
{
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Enclose content in &lt;div&gt;
        /// </summary>
        public static StringBuilder AppendDiv(this StringBuilder sb, string? content, string? cssClass = default)
            => sb.AppendHtmlTag("div", content, cssClass);

        public static StringBuilder AppendDivStart(this StringBuilder sb, string? cssClass = default)
          => sb.AppendHtmlTagStart("div", cssClass);

        public static StringBuilder AppendDivEnd(this StringBuilder sb)
          => sb.AppendHtmlTagEnd("div");

        /// <summary>
        /// Enclose content in &lt;span&gt;
        /// </summary>
        public static StringBuilder AppendSpan(this StringBuilder sb, string? content, string? cssClass = default)
            => sb.AppendHtmlTag("span", content, cssClass);

        /// <summary>
        /// Enclose content in &lt;tag&gt;
        /// </summary>
        public static StringBuilder AppendHtmlTag(this StringBuilder sb, string tagName, string? content, string? cssClass = default)
        {
            Check.NotNull(tagName, nameof(tagName));

            // A null or empty class omits the attribute; "box" adds class="box", so
            // AppendDiv("hi", "box") writes <div class="box">hi</div>.
            string clsText = string.IsNullOrEmpty(cssClass) ? string.Empty : (" class=\"" + cssClass + "\"");

            // Null content still writes an empty element, such as <span></span>.
            return sb.Append($"<{tagName}{clsText}>")
              .Append(content ?? string.Empty)
              .Append($"</{tagName}>");
        }

        public static StringBuilder AppendHtmlTagStart(this StringBuilder sb, string tagName, string? cssClass = default)
        {
            Check.NotNull(tagName, nameof(tagName));

            string clsText = string.IsNullOrEmpty(cssClass) ? string.Empty : (" class=\"" + cssClass + "\"");

            return sb.Append($"<{tagName}{clsText}>");     
        }

        /// <summary>
        /// cssClass is not used, since closing tags carry no attributes.
        /// </summary>
        public static StringBuilder AppendHtmlTagEnd(this StringBuilder sb, string tagName, string? cssClass = default)
        {
            Check.NotNull(tagName, nameof(tagName));

            return sb.Append($"</{tagName}>");
        }

        public static StringBuilder EncloseInDiv(this StringBuilder sb, string? cssClass = default)
            => sb.EncloseInHtmlTag("div", cssClass);

        public static StringBuilder EncloseInHtmlTag(this StringBuilder sb, string tagName, string? cssClass = default)
        {
            Check.NotNull(tagName, nameof(tagName));

            string clsText = string.IsNullOrEmpty(cssClass) ? string.Empty : (" class=\"" + cssClass + "\"");

            // Inserting at index 0 wraps the whole existing text, so "a" becomes "<div>a</div>";
            // every character already there is shifted, so the cost grows with the builder's
            // length.
            return sb.Insert(0, "<" + tagName + clsText + ">").Append($"</{tagName}>");
        }
    }
}
