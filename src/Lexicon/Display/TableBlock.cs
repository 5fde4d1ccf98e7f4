using System.Collections.Generic;

namespace IxvoNo.Lexicon.Display
{
/// <summary>
/// Headers may be null or empty, and then no header line is printed.
/// </summary>
public sealed class TableBlock : DisplayBlock
    {
        /// <summary>Column headers.</summary>
        public List<string>? Headers { get; init; }

        /// <summary>Data rows; each cell is a <see cref="DisplayBlock"/>.</summary>
        public required List<List<DisplayBlock>> Rows { get; init; }
    }
}
