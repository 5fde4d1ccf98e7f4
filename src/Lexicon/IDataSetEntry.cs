using System.Collections.Generic;

namespace IxvoNo.Lexicon
{
    /// <summary>
    /// Entry keyed by TKey that collects linked keys and contents in read-only lists. Entries can
    /// be filled one item or many at a time. MergeWith takes another entry of the same key and
    /// content types.
    /// </summary>
    public interface IDataSetEntry<TKey, TContent>
    {
        TKey Key { get; set; }
        IReadOnlyList<TKey> Links { get; }
        IReadOnlyList<TContent> Contents { get; }

        void AddLink(TKey link);
        void AddLinks(IEnumerable<TKey> links);
        void AddContent(TContent content);
        void AddContents(IEnumerable<TContent> contents);
        void MergeWith(IDataSetEntry<TKey, TContent> other);
    }
}
