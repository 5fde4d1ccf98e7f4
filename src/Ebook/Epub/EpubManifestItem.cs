namespace IxvoNo.Ebook.Epub
{
    /// <summary>
    /// One manifest item; its id is the key it is stored under in EpubPackage.Manifest.
    /// </summary>
    public class EpubManifestItem : IEbookfileManifestItem
    {
        public string Href { get; set; } = string.Empty;
        public string Type { get; set; } = string.Empty;
        public string Properties { get; set; } = string.Empty;
    }
}
