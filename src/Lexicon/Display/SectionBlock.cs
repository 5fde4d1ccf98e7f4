using System.Collections.Generic;

namespace IxvoNo.Lexicon.Display
{
/// <summary>
/// A null Heading means the section has children only.
/// </summary>
public sealed class SectionBlock : DisplayBlock
    {
        /// <summary>Optional heading block (e.g. POS label like "noun", "verb").</summary>
        public DisplayBlock? Heading { get; init; }

        /// <summary>Child blocks (e.g. list of definitions, example sentences).</summary>
        public required List<DisplayBlock> Children { get; init; }
    }
}
