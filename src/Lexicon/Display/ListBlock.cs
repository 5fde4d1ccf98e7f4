using System.Collections.Generic;

namespace IxvoNo.Lexicon.Display
{
/// <summary>
/// Ordered lists are numbered from 1 by the plain text renderer.
/// </summary>
public sealed class ListBlock : DisplayBlock
    {
        /// <summary>Whether this is an ordered (numbered) list.</summary>
        public bool Ordered { get; init; }

        /// <summary>List items. Each item is typically a <see cref="TextBlock"/> or <see cref="GroupBlock"/>.</summary>
        public required List<DisplayBlock> Items { get; init; }
    }
}
