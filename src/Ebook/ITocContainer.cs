/*
 * A labelled node holding an ordered, read-only list of TOC items.
 */
using System.Collections.Generic;

namespace IxvoNo.Ebook
{
    public interface ITocContainer
    {
        string Label { get; }
        IReadOnlyList<ITocItem> TocItems { get; }
    }
}
