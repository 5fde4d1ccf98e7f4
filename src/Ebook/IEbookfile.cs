/*
 * An ebook that is itself a table-of-contents container. It can be unpacked, its contents can be
 * flattened, and tree containers map to and from string paths.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IxvoNo.Ebook
{
    public interface IEbookfile : ITocContainer
    {
        IEbookInfo EbookInfo { get; }
        string FilePath { get; }
        string CoverPath { get; }
        string ContentDir { get; }
        Task Unpack();
        IList<ITocItem> GetFlatToc();
        string GetTocPath(ITocContainer tocContainer);
        ITocContainer GetTocContainer(string tocPath);
        /// <summary>
        /// With both element ids left null, the segments come from the given entry path without
        /// those bounds.
        /// </summary>
        Task<IEnumerable<string>> GetTextSegmentsAsync(string entryPath, string startElementId = null, string endElementId = null);
        Task<IEnumerable<string>> GetTextSegmentsAsync(ITocItem tocItem);
    }
}
