/*
 * Turns a Kbase dictionary entry into a display entry with up to two text blocks, phonetic first
 * and definition second. Each is added only when its string is non-empty, so an entry with neither
 * gives an empty block list.
 */
using System.Collections.Generic;
using IxvoNo.Lexicon.Kbase;

namespace IxvoNo.Lexicon.Display.Builders;
public class KbaseDictDisplayModelBuilder : IDisplayModelBuilder<KbaseDictEntryContent>
{
    public LexiconDisplayEntry Build(string headWord, KbaseDictEntryContent entity, string sourceId, string sourceName)
    {
        var blocks = new List<DisplayBlock>();

        // Phonetic notation
        if (!string.IsNullOrEmpty(entity.Phonetic))
        {
            blocks.Add(new TextBlock
            {
                Role = "phonetic",
                Content = entity.Phonetic
            });
        }

        // Definition
        if (!string.IsNullOrEmpty(entity.Definition))
        {
            blocks.Add(new TextBlock
            {
                Role = "definition",
                Content = entity.Definition
            });
        }

        // Both language tags are left empty, while the lemma and overview builders set the source
        // language to "en".
        return new LexiconDisplayEntry
        {
            HeadWord = headWord,
            SourceId = sourceId,
            SourceName = sourceName,
            FromLangTag = string.Empty,
            ToLangTag = string.Empty,
            Blocks = blocks
        };
    }
}
