using System.Collections.Generic;

namespace IxvoNo.Ebook.Epub
{
    /// <summary>
    /// One entry of an EPUB 3 nav document's toc list; nested lists become RealSubitems.
    /// </summary>
    public class EpubNaviItem : ITocItem
    {
        public string Label { get; set; }
        public string Href { get; set; } = string.Empty;
        public int SpinePos { get; set; }
        public string Cfi { get; set; }
        public IReadOnlyList<ITocItem> TocItems => RealSubitems;
        public List<EpubNaviItem> RealSubitems { get; set; } = new List<EpubNaviItem>();
    }
}
