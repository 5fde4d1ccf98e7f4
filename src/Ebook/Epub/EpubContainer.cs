namespace IxvoNo.Ebook.Epub
{
    /// <summary>
    /// The rootfile named by META-INF/container.xml: the path of the package (OPF) file in the
    /// archive and its media type.
    /// </summary>
    public class EpubContainer
    {
        public string FullPath { get; set; }
        public string MediaType { get; set; }
    }
}
