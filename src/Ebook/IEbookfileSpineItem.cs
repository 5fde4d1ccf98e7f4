namespace IxvoNo.Ebook
{
    // <spine toc="ncx">
    //     <itemref idref="titlepage-item" linear="no" />
    //     <itemref idref="toc-item" />
    //     <itemref idref="note1-item" />
    //     <itemref idref="item1" />
    //     <itemref idref="item2" />
    //     <itemref idref="item3" />
    //     <itemref idref="item4" />
    //     <itemref idref="Public_Domain_item" />
    //     <itemref idref="fm-titlepage-item" />
    //   </spine>
    // this interface is used when we parse EPUB files metadata
    public interface IEbookfileSpineItem
    {
        string Id { get; }
        /// <summary>
        /// Linear stays raw text, as in linear="no" above. When the attribute is absent, EPUB
        /// treats the item as linear.
        /// </summary>
        string Linear { get; }
        string[] Properties { get; }
        string[] ManifestProperties { get; }
        string Href { get; }
        int Index { get; }
        string CfiBase { get; }
        string Cfi { get; }
    }
}
