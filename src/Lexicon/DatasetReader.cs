/*
 * Opens a reader for each configured Binary or Dawg index over one shared BinaryReader and picks
 * the primary one. Entries are found either by key through an index or by walking the primary
 * index in order. Every lookup seeks the shared stream before reading, so the stream position is
 * not preserved across calls. Not-found results are EntrySetReader.Empty, the default pair whose
 * value is null.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using IxvoNo.Internal.Extensions;
using IxvoNo.Lexicon.Index;
using System.Collections.Generic;

namespace IxvoNo.Lexicon;

/// <summary>
/// Reads entries through the configured indexes; an index search gives an absolute stream
/// position, while enumerating an index gives offsets relative to the content start.
/// </summary>
public class DatasetReader<TId, TContent>: IDatasetReader<TId, TContent>, IDisposable where TId : IComparable
{
    private readonly ILogger _logger;
    private readonly ValueOp<TId, TContent> _valueOp;
    private BinaryReader _reader;
    private IDictionary<string, IIndexReader> Indexes { get; set; } = new Dictionary<string, IIndexReader>();

    /// <summary>
    /// Null arguments throw ArgumentException. Indexes are built before EntrySetReader because it
    /// takes the primary index reader.
    /// </summary>
    public DatasetReader(BinaryReader reader, ValueOp<TId, TContent> valueOp, DataSetInfo info, ILogger logger = null)
    {
        _reader = reader ?? throw new ArgumentException(nameof(reader));
        _valueOp = valueOp ?? throw new ArgumentException(nameof(valueOp));
        _logger = logger ?? NullLogger.Instance;
        Info = info ?? throw new ArgumentException(nameof(info));
        if (Info.IndexInfos == null)
        {
            throw new ArgumentException(nameof(Info.IndexInfos));
        }
        PrimaryIndexReader = CreateIndexInstances();
        EntrySetReader = new EntrySetReader<TId, TContent>(reader, PrimaryIndexReader, valueOp, info.Config.HasLinks);
    }

    private IEntrySetReader<TId, TContent> EntrySetReader { get; }

    private IIndexReader PrimaryIndexReader { get; }

    public DataSetInfo Info { get; }

    public IEnumerable<KeyValuePair<TId, IDataSetEntry<TId, TContent>>> FindAll()
    {
        return EntrySetReader.GetEntries(Info.ContentOffset);
    }

    /// <summary>
    /// A null id yields nothing. A null comparer yields the single FindById result, which is the
    /// default pair if the key is absent. Otherwise every entry in primary index order is read and
    /// compared, a full scan.
    /// </summary>
    public IEnumerable<KeyValuePair<TId, IDataSetEntry<TId, TContent>>> FindAll(TId id, IComparer<TId> comparer)
    {
        if (id == null)
        {
            yield break;
        }

        if (comparer == null)
        {
            var entry = FindById(id);
            yield return entry;
            yield break;
        }

        var entries = EntrySetReader.GetEntries(Info.ContentOffset);
        foreach (var entry in entries)
        {
            if (comparer.Compare(entry.Key, id) == 0)
            {
                yield return entry;
            }
        }
    }

    /// <summary>
    /// Searches the primary index with the data set's own key operations.
    /// </summary>
    public KeyValuePair<TId, IDataSetEntry<TId, TContent>> FindById(TId id)
    {
        if (id == null)
        {
            return EntrySetReader<TId, TContent>.Empty;
        }

        return FindByIndexKey(id, _valueOp);
    }

    /// <summary>
    /// The reader field is nulled, so FindByIndexKey stops before seeking it.
    /// </summary>
    public void Dispose()
    {
        _reader?.DisposeIfDisposable();
        _reader = null;
    }

    /// <summary>
    /// Uses the named index, or the primary one when indexName is null; an unknown name throws
    /// ArgumentException. The search uses valueOp's key operations, but the entry itself is always
    /// decoded with the data set's _valueOp.
    /// </summary>
    public KeyValuePair<TId, IDataSetEntry<TId, TContent>> FindByIndexKey<TKey>(TKey indexKey, ValueOp<TKey, TContent> valueOp, string indexName = null)
        where TKey : IComparable
    {
        if (indexName != null)
        {
            switch (Indexes.ContainsKey(indexName))
            {
                case false:
                    throw new ArgumentException(nameof(indexName));
            }
        }

        IIndexReader indexReader;
        if (indexName == null)
        {
            indexReader = PrimaryIndexReader;
        }
        else if (!Indexes.TryGetValue(indexName, out indexReader))
        {
            throw new ArgumentException(nameof(indexName));
        }

        var entryOffset = indexReader.Search(indexKey, valueOp.KeyOp);
        if (entryOffset == DataSetIndexDef.NotFound)
        {
            return EntrySetReader<TId, TContent>.Empty;
        }

        if (_reader == null)
        {
            return EntrySetReader<TId, TContent>.Empty;
        }

        // The key is read first, then the stream moves back to the same position so the value read
        // starts again at the entry's first byte.
        _reader.BaseStream.Seek(entryOffset, SeekOrigin.Begin);
        var id = _valueOp.KeyOp.Read(_reader);
        _reader.BaseStream.Seek(entryOffset, SeekOrigin.Begin);
        var content = _valueOp.Read(_reader, Info.ContentOffset, Info.Config.HasLinks);

        return new KeyValuePair<TId, IDataSetEntry<TId, TContent>>(id, content);
    }

    /// <summary>
    /// Unknown index types are logged as warnings and skipped. The primary is the index named by
    /// Config.PrimaryIndexName, or else the first one the dictionary enumerates; if no index was
    /// created, First throws InvalidOperationException.
    /// </summary>
    private IIndexReader CreateIndexInstances()
    {
        var createdIndexes = new Dictionary<string, IIndexReader>();
        if (Info.IndexInfos != null)
        {
            foreach (var indexEntry in Info.IndexInfos)
            {
                var indexInfo = indexEntry.Value;
                IIndexReader indexReader;
                if (indexInfo.Config.Type == IndexType.Binary)
                {
                    indexReader = _reader == null
                        ? null
                        : new BinaryIndexReader(indexInfo, Info.ContentOffset, _reader, _logger);
                }
                else if (indexInfo.Config.Type == IndexType.Dawg)
                {
                    indexReader = _reader == null
                        ? null
                        : new DawgIndexReader(indexInfo, Info.ContentOffset, _reader, _logger);
                }
                else
                {
                    LoggerExtensions.LogWarning(_logger, "Index type {IndexType} not supported.", indexInfo.Config.Type);
                    indexReader = null;
                }

                if (indexReader != null)
                {
                    createdIndexes[indexEntry.Key] = indexReader;
                }
            }
        }

        Indexes = createdIndexes;
        if (!Indexes.TryGetValue(Info.Config.PrimaryIndexName, out var primaryIndexReader))
        {
            primaryIndexReader = Indexes.Values.First();
        }

        return primaryIndexReader;

    }
}
