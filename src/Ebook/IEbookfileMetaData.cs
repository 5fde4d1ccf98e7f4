namespace IxvoNo.Ebook
{
    /// <summary>
    /// Every value is a string, so dates such as PubDate keep their written form, for example
    /// 1983-01-01. Callers parse them when needed.
    /// </summary>
    public interface IEbookfileMetaData
    {
        // <dc:title id="title">Pride and Prejudice</dc:title>
        string BookTitle { get; }
        // <dc:creator id="creator">Jane Austen</dc:creator>
        string Creator { get; }
        // <dc:description id="description />
        string Description { get; }
        // <dc:date id="pubDate" opf:event="publication">1983-01-01</dc:date>
        string PubDate { get; }
        // <dc:publisher id="publisher">Project Gutenberg</dc:publisher>
        string Publisher { get; }
        // <dc:identifier id="pub-id" opf:scheme="URI">http://www.gutenberg.org/ebooks/1342</dc:identifier>
        string Identifier { get; }
        // <dc:language id="lang">en-US</dc:language>
        string Language { get; }
        // <dc:rights id="rights">Public domain in the USA.</dc:rights>
        string Rights { get; }
        // <meta property="dcterms:modified">2022-06-13T12:53:35Z</meta>
        string ModifiedDate { get; }
        // fixed layout
        string Layout { get; }
        /// <summary>
        /// Orientation and Spread, like Layout, are kept as plain strings rather than enums.
        /// </summary>
        string Orientation { get; }
        string Spread { get; }
    }
}
