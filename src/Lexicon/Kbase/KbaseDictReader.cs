/*
 * Reads Kbase dictionaries. Lookup finds one entry by exact key in the first data set, and
 * WrapContents turns an entry's contents into HTML with phonetic and definition.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.Bson;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Lexicon.Kbase;

public class KbaseDictReader : SimpleLexiconReader<KbaseDictEntryContent>, IKbaseDictReader
{
    protected override ValueOp<string, KbaseDictEntryContent> Value { get; } = new(new StringKeyOp(), new KbaseDictEntryContentOp());

    public KbaseDictReader(
        IFileStore fileStore,
        ILogger logger
    ) : base(fileStore, logger)
    {
    }

    public KbaseDictEntryContent Lookup(string searchString)
    {
        // A null search string becomes an empty key, and surrounding whitespace is trimmed.
        var searchKey = searchString?.Trim() ?? string.Empty;
        if (DataSetInfos.Count == 0)
            return KbaseDictEntryContent.Empty;

        // Only the first data set listed in the header is searched.
        var firstSetName = LexiconHeader.DataSetInfos.First().Key;
        var dataSet = GetDataSet<string, KbaseDictEntryContent>(firstSetName);
        if (dataSet == null)
            return KbaseDictEntryContent.Empty;

        var kv = dataSet.FindByIndexKey<string>(searchKey, Value, null);
        if (kv.IsDefault())
            return KbaseDictEntryContent.Empty;

        // When several contents share the key, only the first is returned.
        return kv.Value.Contents?.FirstOrDefault() ?? KbaseDictEntryContent.Empty;
    }

    protected override string WrapContents(IReadOnlyList<KbaseDictEntryContent> contents)
    {
        if (contents == null)
            return string.Empty;

        var text = string.Empty;
        if (contents.Count == 0)
            return text;

        foreach (var item in contents)
        {
            text += $"<div>{item.Phonetic}</div>\n";
            text += $"<div>{item.Definition}</div>\n";
        }

        // Each content adds a phonetic div and a definition div, so two contents give four divs
        // inside one entry div. The headword is not included.
        return $"<div class='entry'>{text}</div>\n";
    }
}
