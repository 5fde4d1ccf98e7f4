namespace IxvoNo.Ebook.Epub
{
    /// <summary>
    /// Builds EPUB canonical fragment identifier (CFI) steps. Steps count child elements in even
    /// numbers, so the n-th element (from 0) is step (n + 1) * 2.
    /// </summary>
    public class EpubCfi
    {
        /// <summary>
        /// The step to the spine element of the package root, then to its itemref at pos, with the
        /// itemref's id as assertion, e.g. (2, 0, "c1") gives "/6/2[c1]".
        /// </summary>
        public string GenerateChapterComponent(int spineNodeIndex, int pos, string id)
        {
            return $"/{(spineNodeIndex + 1) * 2}/{(pos + 1) * 2}[{id}]";
        }
    }
}
