/*
 * Base class for index readers. It keeps the BinaryReader, the offset that stored entry offsets
 * are relative to, and the logger, and it tracks disposal.
 */
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon.Index;

public abstract class IndexReader : IIndexReader
{
    protected readonly long ContentOffset;
    protected readonly ILogger _logger;
    protected readonly BinaryReader Reader;
    private bool _disposed;

    public IndexReader(IndexInfo info, long contentOffset, BinaryReader reader, ILogger logger)
    {
        Info = info;
        ContentOffset = contentOffset;
        Reader = reader;
        _logger = logger;
    }

    public IndexInfo Info { get; }

    public abstract IEnumerator<long> GetEnumerator();

    /// <summary>
    /// The non-generic enumerator checks disposal before handing off to the typed one.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        ThrowIfDisposed();
        return GetEnumerator();
    }

    /// <summary>
    /// return entry data offset, DataSetIndexDef.NotFound for not found
    /// </summary>
    public abstract long Search<TKey>(TKey searchKey, IKeyOp<TKey> keyOp)
        where TKey : IComparable;

    /// <summary>
    /// Disposes the BinaryReader it was given. A second Dispose throws ObjectDisposedException,
    /// because the check runs first.
    /// </summary>
    public virtual void Dispose()
    {
        ThrowIfDisposed();

        Reader?.Dispose();
        _disposed = true;
    }

    protected void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(GetType().Name);
        }
    }
}
