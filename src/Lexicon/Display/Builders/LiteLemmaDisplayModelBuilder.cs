/*
 * Builds a display entry from a lemma entity in three optional parts, in this order: a group of US
 * and UK phonetics with text-to-speech actions, a muted frequency-rank line, and one section per
 * part of speech holding a numbered definition list. Each part is skipped when its source data is
 * empty, null or not positive, so an entity with nothing set gives an entry with no blocks. The
 * source language is fixed to "en".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxvoNo.Lexicon.Display.Builders;
public class LiteLemmaDisplayModelBuilder : IDisplayModelBuilder<LiteLemmaEntity>
{
    public LexiconDisplayEntry Build(string headWord, LiteLemmaEntity entity, string sourceId, string sourceName)
    {
        var blocks = new List<DisplayBlock>();

        // Phonetic notation + TTS actions
        {
            // Phonetics (US and UK) in a GroupBlock (horizontal)
            var phoneticGroup = new List<DisplayBlock>();

            if (!String.IsNullOrEmpty(entity.PhoneticA))
            {
                // PhoneticA is shown as the US variant, and the brackets are added here. The
                // speech action reads the headword itself, not the phonetic string, with an en-US
                // voice.
                phoneticGroup.Add(new TextBlock
                {
                    Role = "phonetic",
                    Content = $"[{entity.PhoneticA}]",
                    Metadata = new Dictionary<string, string> { ["variant"] = "US" },
                    Actions =
                    [
                        new DisplayAction
                        {
                            Kind = "tts",
                            Icon = "volume-up",
                            Params = new Dictionary<string, string>
                            {
                                ["text"] = headWord,
                                ["lang"] = "en-US"
                            }
                        }
                    ]
                });
            }

            if (!String.IsNullOrEmpty(entity.PhoneticB))
            {
                // PhoneticB mirrors the US block, but it is tagged UK and asks for an en-GB voice.
                phoneticGroup.Add(new TextBlock
                {
                    Role = "phonetic",
                    Content = $"[{entity.PhoneticB}]",
                    Metadata = new Dictionary<string, string> { ["variant"] = "UK" },
                    Actions =
                    [
                        new DisplayAction
                        {
                            Kind = "tts",
                            Icon = "volume-up",
                            Params = new Dictionary<string, string>
                            {
                                ["text"] = headWord,
                                ["lang"] = "en-GB"
                            }
                        }
                    ]
                });
            }
            
            // The group is added only when at least one variant exists, so no empty phonetics row
            // is produced.
            if (phoneticGroup.Count > 0)
            {
                blocks.Add(new GroupBlock
                {
                    Role = "phonetics",
                    Children = phoneticGroup
                });
            }
        }

        // Frequency rank
        if (entity.FreqRank > 0)
        {
            // A rank of 0 or less counts as absent, and a rank of 42 renders as "Rank: 42".
            blocks.Add(new TextBlock
            {
                Role = "freq-rank",
                Content = $"Rank: {entity.FreqRank}",
                Emphasis = TextEmphasis.Small | TextEmphasis.Muted
            });
        }

        // Part-of-speech groups with numbered definitions
        var posGroups = entity.PosMultipleDefs;
        // A null list skips all POS sections; otherwise the sections follow the list's order.
        if (posGroups != null)
        {
            foreach (var posGroup in posGroups)
            {
                var posHeading = new TextBlock
                {
                    Role = "pos-label",
                    Content = posGroup.Pos ?? string.Empty,
                    Emphasis = TextEmphasis.Bold | TextEmphasis.Italic
                };

                // The lambda's explicit DisplayBlock return type makes the result a
                // List<DisplayBlock>, which Items requires; without it Select would yield
                // TextBlock elements and ToList would give a List<TextBlock>.
                var defItems = posGroup.Defs
                    .Select((DisplayBlock (d) => new TextBlock { Role = "definition", Content = d }))
                    .ToList();

                // Each POS gets its own section with its label as heading. A null Pos gives an
                // empty heading rather than dropping the section.
                blocks.Add(new SectionBlock
                {
                    Role = "pos-entry",
                    Heading = posHeading,
                    Children =
                    [
                        new ListBlock
                        {
                            Role = "definitions",
                            Ordered = true,
                            Items = defItems
                        }
                    ]
                });
            }
        }

        return new LexiconDisplayEntry
        {
            HeadWord = headWord,
            SourceId = sourceId,
            SourceName = sourceName,
            FromLangTag = "en",
            ToLangTag = string.Empty,
            Blocks = blocks
        };
    }
}
