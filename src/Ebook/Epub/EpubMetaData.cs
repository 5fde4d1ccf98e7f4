/*
 * Holds the package metadata values as settable strings for IEbookfileMetaData. Each is null until
 * assigned, and Layout, Orientation and Spread sit beside the bibliographic fields.
 */
namespace IxvoNo.Ebook.Epub
{
    /// <summary>
    /// The package file's metadata element, each value as written.
    /// </summary>
    public class EpubMetaData : IEbookfileMetaData
    {
        public string BookTitle { get; set; }
        public string Creator { get; set; }
        public string Description { get; set; }
        public string PubDate { get; set; }
        public string Publisher { get; set; }
        public string Identifier { get; set; }
        public string Language { get; set; }
        public string Rights { get; set; }
        public string ModifiedDate { get; set; }
        public string Layout { get; set; }
        public string Orientation { get; set; }
        public string Spread { get; set; }
    }
}
