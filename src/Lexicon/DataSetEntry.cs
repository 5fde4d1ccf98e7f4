/*
 * Holds one entry's key, a list of linked keys without duplicates and a list of contents, and
 * serializes them. Entries are filled through the Add and MergeWith methods, and the shared Empty
 * instance refuses every change. Write accepts a null offset map and then writes a zero int for
 * each link. This lets a pass run before link offsets are known, and a later pass with the map can
 * overwrite those bytes in place.
 */
namespace IxvoNo.Lexicon;

public class DataSetEntry<TKey, TContent>: IDataSetEntry<TKey, TContent>
{
    private readonly List<TContent> _contents = new();
    private readonly List<TKey> _links = new();

    public TKey Key { get; set; }
    public IReadOnlyList<TKey> Links => _links;
    public IReadOnlyList<TContent> Contents => _contents;

    /// <summary>
    /// Shared sentinel. Every mutator checks for this exact instance by reference and throws, so
    /// the one shared object stays empty.
    /// </summary>
    public static DataSetEntry<TKey, TContent> Empty { get; } = new();

    public void AddLink(TKey link)
    {
        ThrowIfThisIsEmpty();
        // The linear Contains check keeps each link once; contents are not de-duplicated.
        if (!_links.Contains(link))
        {
            _links.Add(link);
        }
    }

    public void AddLinks(IEnumerable<TKey> links)
    {
        ThrowIfThisIsEmpty();
        foreach (var link in links)
        {
            AddLink(link);
        }
    }

    public void AddContent(TContent content)
    {
        ThrowIfThisIsEmpty();
        _contents.Add(content);
    }

    public void AddContents(IEnumerable<TContent> contents)
    {
        ThrowIfThisIsEmpty();
        foreach (var content in contents)
        {
            AddContent(content);
        }
    }

    public void MergeWith(IDataSetEntry<TKey, TContent> other)
    {
        ThrowIfThisIsEmpty();

        // A null other is ignored and null Links or Contents collections are skipped. Links merge
        // without duplicates, and null content items are dropped, unlike in AddContent.
        if (other == null)
            return;

        if (other.Links != null)
        {
            foreach (var link in other.Links)
            {
                if (!_links.Contains(link))
                {
                    _links.Add(link);
                }
            }
        }

        if (other.Contents == null)
            return;

        foreach (var content in other.Contents)
        {
            if (content != null)
            {
                _contents.Add(content);
            }
        }
    }

    private void ThrowIfThisIsEmpty()
    {
        if (this == DataSetEntry<TKey, TContent>.Empty)
        {
            throw new InvalidOperationException("Empty can't be modified.");
        }
    }

    /// <summary>
    /// Layout: the key, then, if supportLink is set, a count byte and one 4-byte int per link, then
    /// a count byte and each content. Example: two links and one content give the key, 0x02, eight
    /// link bytes, 0x01, then the content bytes. Either count above 255 throws.
    /// </summary>
    public void Write(BinaryWriter writer, IKeyOp<TKey> keyOp, IContentOp<TKey, TContent> contentOp, TKey key,
        bool supportLink, IDictionary<TKey, int> keyOffsets)
    {
        keyOp.Write(writer, key); // Write the key
        if (supportLink)
        {
            // Write the links
            var linkCount = Links.Count;
            if (linkCount < 0 || linkCount > Byte.MaxValue)
            {
                throw new InvalidDataException($"Link count({linkCount}) can't store in a {typeof(byte).Name}.");
            }

            writer.Write((byte) linkCount);
            for (var i = 0; i < linkCount; i++)
            {
                // With a map, every link must resolve to an offset or a plain Exception is thrown.
                // Without a map a zero int takes the same 4 bytes, so a later pass with the map
                // fits over it.
                if (keyOffsets != null)
                {
                    var link = Links[i];
                    if (!keyOffsets.TryGetValue(link, out var offset))
                    {
                        throw new Exception($"{link} not found in {nameof(keyOffsets)}");
                    }

                    writer.Write(offset);
                }
                else
                {
                    writer.Write(0);        // Write a dummy value temporarily.
                }
            }
        }

        // Write the contents
        var contentCount = Contents.Count;
        if (contentCount < 0 || contentCount > Byte.MaxValue)
        {
            throw new InvalidDataException($"Content count({contentCount}) can't store in a {typeof(byte).Name}.");
        }

        writer.Write((byte) contentCount);
        foreach (var content in Contents)
        {
            contentOp.Write(writer, key, content);
        }
    }
}
