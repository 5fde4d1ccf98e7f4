/*
 * Parsed package of an ebook: a manifest keyed by string, an ordered spine, metadata, and several
 * settable paths.
 */
using System.Collections.Generic;

namespace IxvoNo.Ebook
{
    public interface IEbookfilePackage
    {
        IReadOnlyDictionary<string, IEbookfileManifestItem> Manifest { get; }
        IReadOnlyList<IEbookfileSpineItem> Spine { get; }
        IEbookfileMetaData MetaData { get; set; }
        string PackageDir { get; set; }
        string CoverImagePath { get; set; }
        string TocPath { get; set; }
        string NavPath { get; set; }
        /// <summary>
        /// Looks up a spine position by its url string.
        /// </summary>
        IReadOnlyDictionary<string, int> SpineIndexByUrl { get; set; }
    }
}
