/*
 * Parse reports success as a bool and returns the info through an out parameter.
 */
namespace IxvoNo.Ebook
{
    public interface IEbookfileParser
    {
        bool Parse(out IEbookInfo ebookInfo);
    }
}
