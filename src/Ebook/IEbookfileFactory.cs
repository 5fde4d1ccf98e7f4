/*
 * Opens an ebook file from its path and returns it as IEbookfile.
 */
namespace IxvoNo.Ebook
{
    public interface IEbookfileFactory
    {
        IEbookfile OpenEbookfile(string ebookfileFilePath);
    }
}
