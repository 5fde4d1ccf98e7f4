/*
 * A TOC entry that can hold child entries, with href, spine position and Cfi.
 */
namespace IxvoNo.Ebook
{
    public interface ITocItem : ITocContainer
    {
        string Href { get; }
        int SpinePos { get; }
        string Cfi { get; }
    }
}
