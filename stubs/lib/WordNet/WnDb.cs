// Stands in for the WordNet engine's database access (namespace IxvoNo.WordNet). Written from the
// callers: reads the Princeton WordNet 3.0 files index.{noun,verb,adj,adv} and data.{noun,verb,adj,adv}
// of a dictionary folder through the file store. Asset streams may not seek, so each file is read
// into memory once, on first use.

using System.Collections.Concurrent;
using System.Text;
using IxvoNo.Internal.File;

namespace IxvoNo.WordNet;

/// <summary>An open WordNet database.</summary>
public interface IWnDb : IDisposable
{
    /// <summary>
    /// A new reader over the index file of the part of speech, from the first line after the licence;
    /// null if it is missing or the database is disposed.
    /// </summary>
    StreamReader GetIndexReader(PartOfSpeech pos);
}

/// <summary>Opens WordNet databases.</summary>
public interface IWnDbFactory
{
    /// <summary>Opens the database in the folder (a path or a store URI).</summary>
    IWnDb OpenWnDb(IFileStore fileStore, string dictDir);
}

public class WnDbFactory : IWnDbFactory
{
    public IWnDb OpenWnDb(IFileStore fileStore, string dictDir) => new WnDb(fileStore, dictDir);
}

/// <summary>The WordNet dictionary folder the lexicons open.</summary>
public static class WnContext
{
    public static string DictDir { get; set; }
}

internal class WnDb : IWnDb
{
    private readonly IFileStore _fileStore;
    private readonly string _dictDir;
    private readonly ConcurrentDictionary<string, byte[]> _files = new();
    private bool _disposed;

    public WnDb(IFileStore fileStore, string dictDir)
    {
        _fileStore = fileStore;
        _dictDir = dictDir;
    }

    public StreamReader GetIndexReader(PartOfSpeech pos)
    {
        var bytes = Load("index." + pos.Name);
        if (bytes == null) return null;
        var start = LicenceEnd(bytes);
        return new StreamReader(new MemoryStream(bytes, start, bytes.Length - start, false));
    }

    /// <summary>The index line of the lemma (lower case, '_' for spaces), or null.</summary>
    public string GetIndexLine(string lemma, PartOfSpeech pos)
    {
        var bytes = Load("index." + pos.Name);
        if (bytes == null) return null;
        var key = Encoding.UTF8.GetBytes(lemma);
        // Binary search over the lines after the licence, sorted by lemma. lo and hi always stand
        // at line starts.
        int lo = LicenceEnd(bytes), hi = bytes.Length;
        while (lo < hi)
        {
            var start = (lo + hi) / 2;
            while (start > lo && bytes[start - 1] != '\n') start--;
            var end = Array.IndexOf(bytes, (byte)'\n', start);
            if (end < 0) end = bytes.Length;
            var space = Array.IndexOf(bytes, (byte)' ', start, end - start);
            var cmp = bytes.AsSpan(start, (space < 0 ? end : space) - start).SequenceCompareTo(key);
            if (cmp == 0) return Encoding.UTF8.GetString(bytes, start, end - start);
            if (cmp < 0) lo = end + 1;
            else hi = start;
        }
        return null;
    }

    /// <summary>The data line at the byte offset of the part of speech's data file, or null.</summary>
    public string GetDataLine(int offset, PartOfSpeech pos)
    {
        var bytes = Load("data." + pos.Name);
        if (bytes == null || offset < 0 || offset >= bytes.Length) return null;
        var end = Array.IndexOf(bytes, (byte)'\n', offset);
        return Encoding.UTF8.GetString(bytes, offset, (end < 0 ? bytes.Length : end) - offset);
    }

    public void Dispose()
    {
        _disposed = true;
        _files.Clear();
    }

    /// <summary>The start of the first line after the licence lines, which begin with a space.</summary>
    private static int LicenceEnd(byte[] bytes)
    {
        var start = 0;
        while (start < bytes.Length && bytes[start] == ' ')
        {
            var end = Array.IndexOf(bytes, (byte)'\n', start);
            start = end < 0 ? bytes.Length : end + 1;
        }
        return start;
    }

    private byte[] Load(string fileName)
    {
        if (_disposed) return null;
        return _files.GetOrAdd(fileName, name =>
            _fileStore.TryReadBinary(PathExt.Combine(_dictDir, name), out var bytes) ? bytes : null);
    }
}
