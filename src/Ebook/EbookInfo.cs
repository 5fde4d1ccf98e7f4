/*
 * Holds book facts in settable properties for IEbookInfo. The strings start as null and FileSize
 * starts at 0 until a parser assigns them.
 */
namespace IxvoNo.Ebook
{
    /// <summary>
    /// Book facts a parser fills in once, e.g. EpubParser.Parse.
    /// </summary>
    public class EbookInfo : IEbookInfo
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public string PubDate { get; set; }
        public string Publisher { get; set; }
        public string Identifier { get; set; }
        public string Language { get; set; }
        public string Rights { get; set; }
        public string ModifiedDate { get; set; }
        public string CoverPath { get; set; }
        public string CoverFileType { get; set; }
        public string ContentDir { get; set; }
        public string FileType { get; set; }
        public string FileHash { get; set; }
        public long FileSize { get; set; }
    }
}
