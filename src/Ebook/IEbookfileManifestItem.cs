using System;

namespace IxvoNo.Ebook
{
    // this interface is used when we parse EPUB files metadata
    public interface IEbookfileManifestItem
    {
        /// <summary>
        /// No id member here; IEbookfilePackage.Manifest holds each item under a string key.
        /// </summary>
        string Href { get; }
        string Type { get; }
        string Properties { get; }
    }
}
