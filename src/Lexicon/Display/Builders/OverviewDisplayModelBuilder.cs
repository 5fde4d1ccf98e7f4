/*
 * Converts an overview entry into a display entry by running nine section builders in a fixed
 * order over one shared block list. Each builder appends at most one top-level section, so the
 * call order is the display order. Every builder checks its own source data first and adds nothing
 * when that data is null or empty. The title and basic definitions come from the embedded lemma
 * entity. The other sections use relatives, inflections, web examples, the CeDef HTML, two POS
 * definition lists that share one numbered helper, and the verbose definitions. Inflection codes
 * are named through a static label table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoNo.Lexicon.Overview;

namespace IxvoNo.Lexicon.Display.Builders;
public class OverviewDisplayModelBuilder : IDisplayModelBuilder<OverviewLexiconEntry>
{
    public LexiconDisplayEntry Build(
        string headWord,
        OverviewLexiconEntry entry,
        string sourceId,
        string sourceName)
    {
        var blocks = new List<DisplayBlock>();

        // Reordering these calls reorders the sections in the output. Moving one needs no other
        // change, because each reads only the entry and appends to blocks.
        BuildTitleSection(blocks, entry);
        BuildBasicDefsSection(blocks, entry);
        BuildRelativesSection(blocks, entry);
        BuildInflectionsSection(blocks, entry);
        BuildWebExamplesSection(blocks, entry);
        BuildCeDictSection(blocks, entry);
        BuildEngCmnSection(blocks, entry);
        BuildEngEngSection(blocks, entry);
        BuildAuthDefSection(blocks, entry);

        // The languages are fixed to "en" and "zh" for every overview entry, whichever sections
        // were produced.
        return new LexiconDisplayEntry
        {
            HeadWord = headWord,
            SourceId = sourceId,
            SourceName = sourceName,
            FromLangTag = "en",
            ToLangTag = "zh",
            Blocks = blocks
        };
    }

    /// <summary>
    /// Without a lemma entity no title section is built at all, not even the headword. Otherwise
    /// exactly one "ov-title" section is appended.
    /// </summary>
    private static void BuildTitleSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        if (entry.LiteLemmaEntity == null)
            return;

        var metaChildren = new List<DisplayBlock>();

        // Headword (always present)
        var litLemmaEntity = entry.LiteLemmaEntity;
        // The title is taken from DisplayTitle, not from the headWord passed to Build, so it comes
        // from the lemma data.
        metaChildren.Add(new TextBlock
        {
            Role = "ov-headword",
            Content = litLemmaEntity.DisplayTitle,
            Emphasis = TextEmphasis.Bold
        });

        // Phonetics (optional, per-region) in horizontal layout
        var phoneticGroup = new List<DisplayBlock>();

        // Each region adds two blocks, a bold label and the slashed phonetic. With both present
        // the group holds four children: US, /A/, UK, /B/.
        if (!string.IsNullOrEmpty(litLemmaEntity.PhoneticA))
        {
            phoneticGroup.Add(new TextBlock
            {
                Role = "ov-phonetic-region",
                Content = "US",
                Emphasis = TextEmphasis.Bold | TextEmphasis.Small
            });

            phoneticGroup.Add(new TextBlock
            {
                Role = "phonetic",
                Content = "/" + litLemmaEntity.PhoneticA + "/",
                Emphasis = TextEmphasis.Italic
            });
        }

        if (!string.IsNullOrEmpty(litLemmaEntity.PhoneticB))
        {
            phoneticGroup.Add(new TextBlock
            {
                Role = "ov-phonetic-region",
                Content = "UK",
                Emphasis = TextEmphasis.Bold | TextEmphasis.Small
            });

            phoneticGroup.Add(new TextBlock
            {
                Role = "phonetic",
                Content = "/" + litLemmaEntity.PhoneticB + "/",
                Emphasis = TextEmphasis.Italic
            });
        }

        // An empty group is left out, so the title then holds just the headword and possibly the
        // rank.
        if (phoneticGroup.Count > 0)
        {
            metaChildren.Add(new GroupBlock
            {
                Role = "ov-phonetics",
                Children = phoneticGroup
            });
        }

        // Freq rank (optional)
        if (litLemmaEntity.FreqRank > 0)
        {
            // A rank of zero or below is hidden, and a rank of 42 shows as "#42".
            metaChildren.Add(new TextBlock
            {
                Role = "freq-rank",
                Content = $"#{litLemmaEntity.FreqRank}",
                Emphasis = TextEmphasis.Small | TextEmphasis.Muted
            });
        }

        // This section has no Heading block; the headword is its first child instead.
        blocks.Add(new SectionBlock
        {
            Role = "ov-title",
            Children = metaChildren
        });
    }

    /// <summary>
    /// Reads the same lemma entity as the title but is checked separately, so a lemma with no POS
    /// definitions still gets a title.
    /// </summary>
    private static void BuildBasicDefsSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        var posDefs = entry.LiteLemmaEntity?.PosMultipleDefs;
        if (posDefs == null || posDefs.Count == 0)
            return;

        var posBlocks = new List<DisplayBlock>();
        foreach (var pd in posDefs)
        {
            // All definitions of one POS go onto a single line, so ["run", "move fast"] becomes
            // "run; move fast". An empty Defs list gives an empty string, but the row is still
            // added.
            string defsText = string.Join("; ", pd.Defs);

            var posCell = new TextBlock
            {
                Role = "ov-pos",
                Content = pd.Pos ?? "",
                Emphasis = TextEmphasis.Bold | TextEmphasis.Italic | TextEmphasis.Small
            };

            var defsCell = new TextBlock
            {
                Content = defsText
            };

            // Each POS yields one two-child group: the label, then the joined definitions.
            var group = new GroupBlock
            {
                Role = "ov-basic-def",
                Children = [posCell, defsCell]
            };

            posBlocks.Add(group);
        }

        blocks.Add(new SectionBlock
        {
            Role = "ov-basic-defs",
            Children = posBlocks
        });
    }

    /// <summary>
    /// The section appears when any of four things exist: a reference headword, synonyms, antonyms
    /// or collocates. A null Relatives object rules out only the last three, because RefHw is read
    /// from the entry itself.
    /// </summary>
    private static void BuildRelativesSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        var rel = entry.Relatives;
        bool hasRef = !string.IsNullOrEmpty(entry.RefHw);
        bool hasSynonyms = rel?.Synonyms != null && rel.Synonyms.Count > 0;
        bool hasAntonyms = rel?.Antonyms != null && rel.Antonyms.Count > 0;
        bool hasCollocates = rel?.Collocates != null && rel.Collocates.Count > 0;

        if (!hasRef && !hasSynonyms && !hasAntonyms && !hasCollocates)
            return;

        var children = new List<DisplayBlock>();

        if (hasRef)
        {
            // The reference row shows the title lemma, a muted arrow, then RefHw. Only RefHw's
            // presence decides whether the row is shown.
            var refGroup = new GroupBlock
            {
                Role = "ov-ref",
                Children =
                [
                    new TextBlock
                    {
                        Content = entry.TitleLemma!,
                        Emphasis = TextEmphasis.Bold
                    },
                    new TextBlock
                    {
                        Content = " → ",
                        Emphasis = TextEmphasis.Muted
                    },
                    new TextBlock
                    {
                        Role = "ov-rel-word",
                        Content = entry.RefHw!,
                        Emphasis = TextEmphasis.Bold
                    }
                ]
            };

            children.Add(refGroup);
        }

        // All groups go into one flat child list, in the order reference, synonyms, antonyms,
        // collocates. The label is never displayed; it only becomes each group's Role.
        if (hasSynonyms)
        {
            BuildRelativeGroup(children, "Synonyms", rel!.Synonyms);
        }

        if (hasAntonyms)
        {
            BuildRelativeGroup(children, "Antonyms", rel!.Antonyms);
        }

        if (hasCollocates)
        {
            BuildRelativeGroup(children, "Collocates", rel!.Collocates);
        }

        blocks.Add(
            new SectionBlock
            {
                Role = "ov-relatives",
                Heading = new TextBlock
                {
                    Role = "ov-section-name",
                    Content = "Relatives",
                    Emphasis = TextEmphasis.Bold
                },
                Children = children
            });
    }

    /// <summary>
    /// Appends one group per RelativeWords entry, not one per label, so synonym entries for "noun"
    /// and "verb" give two "ov-synonyms" rows. Each row starts with the POS label, empty when Pos
    /// is null, followed by one block per headword in order.
    /// </summary>
    private static void BuildRelativeGroup(
        List<DisplayBlock> children,
        string label,
        IReadOnlyList<RelativeWords> groups)
    {
        foreach (var g in groups)
        {
            var wordBlocks = new List<DisplayBlock>
            {
                new TextBlock
                {
                    Role = "ov-pos",
                    Content = g.Pos ?? "",
                    Emphasis = TextEmphasis.Bold | TextEmphasis.Italic | TextEmphasis.Small
                }
            };

            foreach (var word in g.Headwords)
            {
                wordBlocks.Add(new TextBlock
                {
                    Role = "ov-rel-word",
                    Content = word
                });
            }

            // "Synonyms" becomes "ov-synonyms", and ToLowerInvariant keeps the role the same under
            // any current culture.
            var group = new GroupBlock
            {
                Role = "ov-" + label.ToLowerInvariant(),
                Children = wordBlocks
            };

            children.Add(group);
        }
    }

    /// <summary>
    /// Adds one row per inflection, in the entry's order. Each row holds a bold translated type
    /// label and the inflected word, which is empty when Headword is null.
    /// </summary>
    private static void BuildInflectionsSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        if (entry.Inflections == null || entry.Inflections.Count == 0)
            return;

        var items = new List<DisplayBlock>();
        foreach (var inf in entry.Inflections)
        {
            string typeName = TranslateInflectionType(inf.Type);

            var typeLabel = new TextBlock
            {
                Role = "ov-inflection-type",
                Content = typeName,
                Emphasis = TextEmphasis.Bold | TextEmphasis.Small
            };

            var wordCell = new TextBlock
            {
                Role = "ov-rel-word",
                Content = inf.Headword ?? ""
            };

            var group = new GroupBlock
            {
                Role = "ov-inflection",
                Children = [typeLabel, wordCell]
            };

            items.Add(group);
        }

        blocks.Add(new SectionBlock
        {
            Role = "ov-inflections",
            Heading = new TextBlock
            {
                Role = "ov-section-name",
                Content = "Inflections",
                Emphasis = TextEmphasis.Bold
            },
            Children = items
        });
    }

    /// <summary>
    /// Maps short inflection codes to readable labels. In this class it is only read, through
    /// TranslateInflectionType.
    /// </summary>
    private static readonly Dictionary<string, string> InflectionLabels =
        new()
        {
            ["sl"] = "Singular",
            ["pl"] = "Plural",
            ["adj"] = "Adjective",
            ["prp"] = "Present Participle",
            ["ps"] = "Past Tense",
            ["psp"] = "Past Participle",
            ["spr"] = "Simple Present",
            ["com"] = "Comparative",
            ["sup"] = "Superlative"
        };

    /// <summary>
    /// Looks the code up with the dictionary's default case-sensitive comparison. "pl" gives
    /// "Plural", while "PL" or an unknown "xyz" come back unchanged and null gives an empty string,
    /// so no inflection row is dropped for lack of a label.
    /// </summary>
    private static string TranslateInflectionType(string? type)
    {
        return type != null && InflectionLabels.TryGetValue(type, out var label)
            ? label
            : type ?? "";
    }

    private static void BuildWebExamplesSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        // A null or empty list skips the examples section entirely.
        if (entry.WebExses == null || entry.WebExses.Count == 0)
            return;

        var exampleBlocks = new List<DisplayBlock>();
        // index counts only the examples that are shown, because it advances after the IsEmpty
        // skip. For [A, empty, B] the labels are [1] and [2], with no gap.
        int index = 1;

        foreach (var exs in entry.WebExses)
        {
            if (exs.IsEmpty)
                continue;

            var children = new List<DisplayBlock>
            {
                new TextBlock
                {
                    Role = "ov-exs-num",
                    Content = $"[{index}]",
                    Emphasis = TextEmphasis.Bold | TextEmphasis.Small
                },
                new TextBlock
                {
                    Role = "ov-exs-text",
                    Content = exs.Text ?? ""
                }
            };

            // The translation line is optional; without it an example has just its number and
            // text.
            if (!string.IsNullOrEmpty(exs.Trans))
            {
                children.Add(new TextBlock
                {
                    Role = "ov-exs-trans",
                    Content = exs.Trans,
                    Emphasis = TextEmphasis.Muted
                });
            }

            exampleBlocks.Add(
                  new SectionBlock
                  {
                      Role = "ov-example",
                      Children = children
                  });
            index++;
        }

        blocks.Add(new SectionBlock
        {
            Role = "ov-web-examples",
            Heading = new TextBlock
            {
                Role = "ov-section-name",
                Content = "Examples",
                Emphasis = TextEmphasis.Bold
            },
            Children = exampleBlocks
        });
    }

    private static void BuildCeDictSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        // CeDef goes into the block as raw HTML with no escaping here, so how it appears depends
        // on the renderer that receives the RawHtmlBlock.
        if (string.IsNullOrEmpty(entry.CeDef))
            return;

        blocks.Add(new SectionBlock
        {
            Role = "ov-cedict",
            Heading = new TextBlock
            {
                Role = "ov-section-name",
                Content = "Chinese English Dictionary",
                Emphasis = TextEmphasis.Bold
            },
            Children =
            [
                new RawHtmlBlock
                {
                    Role = "ov-cedict-content",
                    HtmlContent = entry.CeDef
                }
            ]
        });
    }

    /// <summary>
    /// Shares its layout with BuildEngEngSection through BuildPosDefBlocks; only the role, the
    /// heading text and the source list differ.
    /// </summary>
    private static void BuildEngCmnSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        if (entry.EngCmnDefs == null || entry.EngCmnDefs.Count == 0)
            return;

        blocks.Add(new SectionBlock
        {
            Role = "ov-eng-cmn",
            Heading = new TextBlock
            {
                Role = "ov-section-name",
                Content = "English Chinese Dictionary",
                Emphasis = TextEmphasis.Bold
            },
            Children = BuildPosDefBlocks(entry.EngCmnDefs)
        });
    }

    private static void BuildEngEngSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        if (entry.EngEngDefs == null || entry.EngEngDefs.Count == 0)
            return;

        blocks.Add(new SectionBlock
        {
            Role = "ov-eng-eng",
            Heading = new TextBlock
            {
                Role = "ov-section-name",
                Content = "English Dictionary",
                Emphasis = TextEmphasis.Bold
            },
            Children = BuildPosDefBlocks(entry.EngEngDefs)
        });
    }

    /// <summary>
    /// Returns one "ov-pos-group" section per POS, holding the POS label followed by numbered
    /// definition rows. Numbering restarts at 1 for each POS, so two verb definitions and one noun
    /// definition give [1], [2], then [1]. The spread puts the label in as the first child, not as
    /// a Heading.
    /// </summary>
    private static List<DisplayBlock> BuildPosDefBlocks(IReadOnlyList<PosMultipleDef> defs)
    {
        var blocks = new List<DisplayBlock>();
        foreach (var posDef in defs)
        {
            var posHeading = new TextBlock
            {
                Role = "ov-pos",
                Content = posDef.Pos ?? "",
                Emphasis = TextEmphasis.Bold | TextEmphasis.Italic | TextEmphasis.Small
            };

            var defsList = new List<DisplayBlock>();
            int index = 1;
            foreach (var def in posDef.Defs)
            {
                defsList.Add(new GroupBlock
                {
                    Role = "ov-numbered-def",
                    Children = [
                        new TextBlock
                        {
                            Role = "ov-exs-num",
                            Content = $"[{index}]",
                            Emphasis = TextEmphasis.Bold | TextEmphasis.Small
                        },
                        new TextBlock
                        {
                            Content = def
                        }
                    ]
                });
                index++;
            }

            blocks.Add(new SectionBlock
            {
                Role = "ov-pos-group",
                Children = [posHeading, .. defsList]
            });
        }
        return blocks;
    }

    /// <summary>
    /// Builds the most deeply nested section: a top "ov-auth" section with one "ov-auth-pos"
    /// section per POS. Each POS section holds its label, a numbered "ov-auth-def" section per
    /// verbose definition and, when there are idioms, one "ov-idioms" section. A null auth object,
    /// a null list or an empty list all skip the section.
    /// </summary>
    private static void BuildAuthDefSection(List<DisplayBlock> blocks, OverviewLexiconEntry entry)
    {
        var authDef = entry.EngCmnAuthDef;
        if (authDef?.PosVerboseDefs == null || authDef.PosVerboseDefs.Count == 0)
            return;

        var posBlocks = new List<DisplayBlock>();
        foreach (var posBlock in authDef.PosVerboseDefs)
        {
            var sectionChildren = new List<DisplayBlock>
            {
                new TextBlock
                {
                    Role = "ov-pos-block",
                    Content = posBlock.Pos ?? "",
                    Emphasis = TextEmphasis.Bold
                }
            };

            // Numbering restarts at 1 for each POS, as in BuildPosDefBlocks.
            int index = 1;
            foreach (var vd in posBlock.VerboseDefs)
            {
                var defChildren = new List<DisplayBlock>
                {
                    new TextBlock
                    {
                        Role = "ov-exs-num",
                        Content = $"[{index}]",
                        Emphasis = TextEmphasis.Bold | TextEmphasis.Small
                    }
                };

                // Each bilingual definition adds its source line and then a muted target line,
                // each only if non-empty, so a pair can add zero, one or two blocks.
                if (vd.BlDefs != null)
                {
                    foreach (var bl in vd.BlDefs)
                    {
                        if (!string.IsNullOrEmpty(bl.SourceText))
                        {
                            defChildren.Add(new TextBlock
                            {
                                Content = bl.SourceText
                            });
                        }
                        if (!string.IsNullOrEmpty(bl.TargetText))
                        {
                            defChildren.Add(new TextBlock
                            {
                                Content = bl.TargetText,
                                Emphasis = TextEmphasis.Muted
                            });
                        }
                    }
                }

                if (!string.IsNullOrEmpty(vd.Compile))
                {
                    defChildren.Add(new TextBlock
                    {
                        Role = "ov-compile",
                        Content = "(" + vd.Compile + ")",
                        Emphasis = TextEmphasis.Small | TextEmphasis.Muted
                    });
                }

                if (vd.BlExamples != null)
                {
                    foreach (var ex in vd.BlExamples)
                    {
                        // Every example gets its own section that starts with an empty child list.
                        // If both texts are empty, the section is still added with no children.
                        var exSection = new SectionBlock
                        {
                            Role = "ov-auth-example",
                            Children = []
                        };
                        if (!string.IsNullOrEmpty(ex.SourceText))
                        {
                            exSection.Children.Add(new TextBlock
                            {
                                Role = "ov-auth-ex-l1",
                                Content = ex.SourceText
                            });
                        }
                        if (!string.IsNullOrEmpty(ex.TargetText))
                        {
                            exSection.Children.Add(new TextBlock
                            {
                                Role = "ov-auth-ex-l2",
                                Content = ex.TargetText,
                                Emphasis = TextEmphasis.Muted
                            });
                        }
                        defChildren.Add(exSection);
                    }
                }

                sectionChildren.Add(new SectionBlock
                {
                    Role = "ov-auth-def",
                    Children = defChildren
                });
                index++;
            }

            // Idioms
            if (posBlock.IdiomDefs != null && posBlock.IdiomDefs.Count > 0)
            {
                // Idioms are listed only for a non-empty list, after all numbered definitions of
                // the POS. The small "Idioms" label is the first child, not a Heading.
                var idiomChildren = new List<DisplayBlock>
                {
                    new TextBlock
                    {
                        Role = "ov-section-name",
                        Content = "Idioms",
                        Emphasis = TextEmphasis.Bold | TextEmphasis.Small
                    }
                };

                foreach (var idiom in posBlock.IdiomDefs)
                {
                    var idiomDefChildren = new List<DisplayBlock>
                    {
                        new TextBlock
                        {
                            Content = idiom.Title ?? "",
                            Emphasis = TextEmphasis.Bold
                        }
                    };

                    // An idiom's single bilingual definition follows its bold title, with the same
                    // source line and muted target line as the numbered definitions.
                    if (idiom.BlDef != null)
                    {
                        if (!string.IsNullOrEmpty(idiom.BlDef.SourceText))
                        {
                            idiomDefChildren.Add(new TextBlock
                            {
                                Content = idiom.BlDef.SourceText
                            });
                        }
                        if (!string.IsNullOrEmpty(idiom.BlDef.TargetText))
                        {
                            idiomDefChildren.Add(new TextBlock
                            {
                                Content = idiom.BlDef.TargetText,
                                Emphasis = TextEmphasis.Muted
                            });
                        }
                    }

                    if (idiom.Examples.Count > 0)
                    {
                        // Unlike definition examples, idiom examples get no sections of their own.
                        // Their lines go straight into the idiom's child list, with the source in
                        // italics.
                        foreach (var ex in idiom.Examples)
                        {
                            if (!string.IsNullOrEmpty(ex.SourceText))
                            {
                                idiomDefChildren.Add(new TextBlock
                                {
                                    Role = "ov-auth-ex-l1",
                                    Content = ex.SourceText,
                                    Emphasis = TextEmphasis.Italic
                                });
                            }
                            if (!string.IsNullOrEmpty(ex.TargetText))
                            {
                                idiomDefChildren.Add(new TextBlock
                                {
                                    Role = "ov-auth-ex-l2",
                                    Content = ex.TargetText,
                                    Emphasis = TextEmphasis.Muted
                                });
                            }
                        }
                    }

                    idiomChildren.Add(new SectionBlock
                    {
                        Role = "ov-idiom",
                        Children = idiomDefChildren
                    });
                }

                sectionChildren.Add(
                    new SectionBlock
                    {
                        Role = "ov-idioms",
                        Children = idiomChildren
                    });
            }

            // Each POS is appended even without verbose definitions or idioms, in which case it
            // holds only its label.
            posBlocks.Add(
                new SectionBlock
                {
                    Role = "ov-auth-pos",
                    Children = sectionChildren
                });
        }

        blocks.Add(new SectionBlock
        {
            Role = "ov-auth",
            Heading = new TextBlock
            {
                Role = "ov-section-name",
                Content = "Advanced Dictionary",
                Emphasis = TextEmphasis.Bold
            },
            Children = posBlocks
        });
    }
}
