/*
 * Walks the primary index in its enumeration order and decodes each entry from the shared stream,
 * yielding pairs lazily. Empty is the default pair, with a default key and a null entry, and
 * serves as the not-found result.
 */
using IxvoNo.Lexicon.Index;

namespace IxvoNo.Lexicon;

public class EntrySetReader<TId, TContent>: IEntrySetReader<TId, TContent> where TId : IComparable
{
    private readonly bool _hasLink;
    private readonly IIndexReader _primaryIndexReader;
    private readonly BinaryReader _reader;
    private readonly IValueOp<TId, TContent> _valueOp;

    public static KeyValuePair<TId, IDataSetEntry<TId, TContent>> Empty => default;

    public EntrySetReader(BinaryReader reader, IIndexReader primaryIndexReader, IValueOp<TId, TContent> valueOp, bool hasLink)
    {
        _reader = reader;
        _primaryIndexReader = primaryIndexReader;
        _valueOp = valueOp;
        _hasLink = hasLink;
    }

    public IEnumerable<KeyValuePair<TId, IDataSetEntry<TId, TContent>>> GetEntries(long contentOffset)
    {
        // The index yields offsets relative to the content start.
        foreach (var offset in _primaryIndexReader)
        {
            // Each entry is read twice from its start: once for the key alone, then again from the
            // same position for the value.
            _reader.BaseStream.Seek(contentOffset + offset, SeekOrigin.Begin);
            var id = _valueOp.KeyOp.Read(_reader);
            _reader.BaseStream.Seek(contentOffset + offset, SeekOrigin.Begin);
            var entry = _valueOp.Read(_reader, contentOffset, _hasLink);

            yield return new KeyValuePair<TId, IDataSetEntry<TId, TContent>>(id, entry);
        }
    }
}
