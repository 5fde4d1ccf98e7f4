/*
 * Holds one spine entry made by EpubParser.ParseSpine: its list position, manifest id and href,
 * space-split property arrays, and its CFI with and without the epubcfi wrapper.
 */
using System;

namespace IxvoNo.Ebook.Epub
{
    public class EpubSpineItem : IEbookfileSpineItem
    {
        public int Index { get; set; }
        public string Id { get; set; } = string.Empty;
        public string Linear { get; set; } = string.Empty;
        public string[] Properties { get; set; } = [];
        public string[] ManifestProperties { get; set; } = [];
        public string Href { get; set; } = string.Empty;
        public string CfiBase { get; set; } = string.Empty;
        public string Cfi { get; set; } = string.Empty;
    }
}
