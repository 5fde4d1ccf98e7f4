/*
 * Creates a parser bound to the file path it is given.
 */
namespace IxvoNo.Ebook
{
    public interface IEbookfileParserFactory
    {
        IEbookfileParser CreateParser(string filePath);
    }
}
