/*
 * Provides lookups that produce display entries. A single lexicon either hands off to a supplied
 * builder or falls back to wrapping its HTML result in one "legacy-html" block. A group repeats
 * that for each member lexicon and collects the non-null results in member order.
 */
using IxvoNo.Lexicon.Display.Builders;
using System;
using System.Collections.Generic;

namespace IxvoNo.Lexicon.Display
{
public static class LexiconDisplayExtensions
    {
        public static LexiconDisplayEntry? LookupDisplay(
            this ILiteralLexicon lexicon,
            string searchString,
            IDisplayModelBuilder? builder = null)
        {
            // A supplied builder's result is returned as is, null included, and the HTML lookup
            // below is skipped.
            if (builder != null)
            {
                return builder.Build(searchString, lexicon);
            }

            // Bridge mode: wrap HtmlResult as RawHtmlBlock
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
                Blocks = [new RawHtmlBlock { Role = "legacy-html", HtmlContent = result.HtmlContent }]
            };
        }

        public static CompositeDisplayResult LookupCompositeDisplay(
            this GroupLiteralLexicon group,
            string searchString,
            Func<ILiteralLexicon, IDisplayModelBuilder?>? builderSelector = null)
        {
            var entries = new List<LexiconDisplayEntry>();
            // A null Lexicons collection yields a result with no entries rather than an error. A
            // selector that returns null for a lexicon sends it down the HTML path.
            if (group.Lexicons != null)
            {
                foreach (var lex in group.Lexicons)
                {
                    var builder = builderSelector != null ? builderSelector(lex) : null;
                    var entry = lex.LookupDisplay(searchString, builder);
                    if (entry != null)
                    {
                        entries.Add(entry);
                    }
                }
            }

            return new CompositeDisplayResult
            {
                SearchString = searchString,
                Entries = entries
            };
        }
    }
}
