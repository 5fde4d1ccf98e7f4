/*
 * Read-only summary of one ebook file: bibliographic strings, cover path and file type, content
 * directory, file type, hash and a long size.
 */
namespace IxvoNo.Ebook
{
    public interface IEbookInfo
    {
        string Title { get; }
        string Author { get; }
        string Description { get; }
        string PubDate { get; }
        string Publisher { get; }
        string Identifier { get; }
        string Language { get; }
        string Rights { get; }
        string ModifiedDate { get; }
        string CoverPath { get; }
        string CoverFileType { get; }
        string ContentDir { get; }
        string FileType { get; }
        string FileHash { get; }
        long FileSize { get; }
    }
}
