/*
 * Holds one NCX table-of-contents entry made by EpubParser.GetTocItems, with its parent's id and
 * its children; TocItems returns the same RealSubitems list read-only through the ITocItem
 * interface.
 */
using System.Collections.Generic;

namespace IxvoNo.Ebook.Epub
{
    public class EpubTocItem : ITocItem, ITocContainer
    {
        public string Id { get; set; }
        /// <summary>
        /// Если есть, элемент является подэлементом.
        /// </summary>
        public string Parent { get; set; }
        public string Label { get; set; }
        public string Href { get; set; } = string.Empty;
        public int SpinePos { get; set; }
        public IReadOnlyList<ITocItem> TocItems => RealSubitems;
        public string Cfi { get; set; }
        public List<EpubTocItem> RealSubitems { get; set; } = new List<EpubTocItem>();
    }
}
