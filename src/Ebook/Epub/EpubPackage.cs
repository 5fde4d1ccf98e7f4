using System.Collections.Generic;

namespace IxvoNo.Ebook.Epub
{
    /// <summary>
    /// The parsed package (OPF) file. Paths are full paths inside the archive.
    /// </summary>
    public class EpubPackage : IEbookfilePackage
    {
        public IReadOnlyDictionary<string, IEbookfileManifestItem> Manifest { get; init; } = new Dictionary<string, IEbookfileManifestItem>();
        public IReadOnlyList<IEbookfileSpineItem> Spine { get; init; } = [];
        public IEbookfileMetaData MetaData { get; set; }
        public string PackageDir { get; set; }
        public string CoverImagePath { get; set; }
        public string TocPath { get; set; }
        public string NavPath { get; set; }
        /// <summary>
        /// Spine index by the manifest href (relative to PackageDir), as a table of contents links
        /// it.
        /// </summary>
        public IReadOnlyDictionary<string, int> SpineIndexByUrl { get; set; } = new Dictionary<string, int>();
    }
}
