/*
 * Opens a lexicon from a seekable stream. It reads a signature string and a JSON header, builds
 * LexiconHeader, then asks the subclass for one dataset object per DataSetInfos entry; all of
 * these read the same stream. An instance can be opened once. GetDataSet needs it open, and
 * Dispose releases the datasets and then the stream. Subclasses pick the builder type used for
 * JSON through LexiconHeaderBuilderType and create the datasets in CreateDataSet.
 */
using IxvoNo.Internal;
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.File;
using Microsoft.Extensions.Logging;
using System.Text;
using System.Text.Json;

namespace IxvoNo.Lexicon
{
  public abstract class LexiconReader : ILexiconReader
  {
    private readonly FileLexiconHelper _fileLexiconHelper;
    protected readonly ILogger _logger;
    /// <summary>
    /// Keyed by dataset name and holding whatever CreateDataSet returned. It is null before a
    /// successful Open and after Dispose.
    /// </summary>
    private IDictionary<string, object> _dataSets;
    /// <summary>
    /// A non-null value is what IsOpen reports. This reader disposes it in Dispose.
    /// </summary>
    private Stream _stream;

    public LexiconHeader LexiconHeader { get; private set; } = LexiconHeader.Empty;

    public LexiconReader(IFileStore fileStore, ILogger logger)
    {
      _logger = logger;
      _fileLexiconHelper = new FileLexiconHelper(fileStore, logger);
    }

    public bool IsOpen => _stream != null;

    /// <summary>
    /// An override must name a type deriving from LexiconHeader.Builder, or the cast in
    /// CreateHeaderBuilderFromJson fails and becomes a LexiconFormatException.
    /// </summary>
    protected virtual Type LexiconHeaderBuilderType => typeof(LexiconHeader.Builder);

    public IReadOnlyDictionary<string, DataSetInfo> DataSetInfos => LexiconHeader.DataSetInfos;

    /// <summary>
    /// Unlike the stream overload, any failure here is logged and swallowed. Callers must check
    /// IsOpen afterwards.
    /// </summary>
    public void Open(string lexiconFilePath, bool useMemStream = false)
    {
      try
      {
        Stream lexiconStream = _fileLexiconHelper.Open(lexiconFilePath);
        Open(lexiconStream, useMemStream);
      }
      catch (Exception e)
      {
        _logger.LogError(e, "Open lexicon file failed.");
      }
    }

    public void Open(Stream lexiconStream, bool useMemStream)
    {
      if (IsOpen)
        throw new InvalidOperationException("Can't open again.");
      if (lexiconStream == null)
        throw new ArgumentNullException(nameof(lexiconStream));
      if (!lexiconStream.CanRead)
        throw new ArgumentException("lexiconStream can't read.");
      if (!lexiconStream.CanSeek)
        throw new ArgumentException("lexiconStream can't seek.");

      // A stream left at its end, for example one just written, is rewound. Any other position is
      // kept, so reading starts wherever the caller left it.
      if (lexiconStream.Position == lexiconStream.Length)
        lexiconStream.Seek(0L, SeekOrigin.Begin);

      Stream stream = lexiconStream;

      if (useMemStream)
      {
        // A stream that is already a MemoryStream is used as is, with no copy.
        if (lexiconStream is not MemoryStream ms)
        {
          // The buffer is as long as the whole source and the copy starts at the same position, so
          // offsets in the copy match the source. Example: length 1000 at position 100 copies
          // bytes 100 to 999 to the same offsets, and bytes 0 to 99 stay zero.
          ms = new MemoryStream(new byte[lexiconStream.Length]);

          long position0 = lexiconStream.Position;
          ms.Position = position0;
          lexiconStream.CopyTo(ms);

          // The caller's stream is closed here, so after a copy only the MemoryStream stays
          // usable.
          lexiconStream.Dispose();
          stream = ms!;     //MemoryStream is not null here after dispose.

          stream.Seek(position0, SeekOrigin.Begin);
        }
      }

      // leaveOpen is true so disposing the reader doesn't close the stream that the datasets will
      // use.
      using (BinaryReader reader = new(stream, Encoding.UTF8, true))
      {
        ReadHeader(reader);
      }

      // Set only after ReadHeader succeeds, so a header error leaves IsOpen false.
      _stream = stream;
      _dataSets = CreateDataSets();
    }

    /// <summary>
    /// Each dataset is disposed if it is disposable, and then the stream. A second call finds both
    /// fields null and does nothing.
    /// </summary>
    public virtual void Dispose()
    {
      if (_dataSets != null)
      {
        foreach (var kvp in _dataSets)
        {
          kvp.Value.DisposeIfDisposable();
        }
      }
      _dataSets = null;

      _stream?.DisposeIfDisposable();
      _stream = null;
    }

    /// <summary>
    /// Returns null for an unknown name. Throws InvalidCastException when the type arguments don't
    /// match the object the subclass created for that name.
    /// </summary>
    public IDatasetReader<TId, TContent> GetDataSet<TId, TContent>(string dataSetName) where TId : IComparable
    {
      if (!IsOpen)
        throw new InvalidOperationException("The lexicon isn't open.");

      if (_dataSets == null || !_dataSets.TryGetValue(dataSetName, out object? ds))
        return null;

      var d = ds as IDatasetReader<TId, TContent>;
      if (d == null)
        throw new InvalidCastException("Invalid cast: " + ds.GetType().Name + " to IDatasetReader");

      return d;
    }

    /// <summary>
    /// Expects two strings written by BinaryWriter: the signature, which must start with
    /// LexiconDef.SignaturePrefix, and then the header JSON. Every failure is logged and rethrown
    /// to Open.
    /// </summary>
    private void ReadHeader(BinaryReader reader)
    {
      try
      {
        string signature = reader.ReadString();
        if (!signature.StartsWith(LexiconDef.SignaturePrefix))
          throw new LexiconFormatException("Invalid signature: " + signature);

        string headerJsonString = reader.ReadString();

        LexiconHeader.Builder headerBuilder = CreateHeaderBuilderFromJson(headerJsonString);
        // The signature is JsonIgnore'd, so it comes from the stream rather than from the JSON.
        headerBuilder.Signature = signature;

        LexiconHeader = headerBuilder.Build();

        if (LexiconHeader.DataSetCount < 0)
          throw new LexiconFormatException($"Invalid dataset count: {LexiconHeader.DataSetCount}");
      }
      catch (Exception e)
      {
        _logger.LogError(e, "Read lexicon header failed.");
        throw;
      }
    }

    private LexiconHeader.Builder CreateHeaderBuilderFromJson(string jsonString)
    {
      try
      {
        return (LexiconHeader.Builder)JsonSerializer.Deserialize(jsonString, LexiconHeaderBuilderType, JsonSerializerOptionsEx.Default);
      }
      catch (Exception e)
      {
        _logger.LogError(e, "Invalid json: {JsonString}.", jsonString);
        // Any deserialization error is wrapped, so callers see a single exception type for a
        // malformed header.
        throw new LexiconFormatException("Deserialize object from json failed", e);
      }
    }

    private IDictionary<string, object> CreateDataSets()
    {
      var dataSets = new Dictionary<string, object>();
      foreach (KeyValuePair<string, DataSetInfo> kvp in DataSetInfos)
      {

        DataSetInfo dataSetInfo = kvp.Value;
        // Each dataset gets its own BinaryReader over the shared stream, using the encoding named
        // in its DataSetInfo. leaveOpen keeps the shared stream open.
        BinaryReader reader = new(_stream, LexiconDef.FromName(dataSetInfo.Encoding), true);

        object ds = CreateDataSet(kvp.Key, dataSetInfo, reader);
        dataSets.Add(kvp.Key, ds);
      }
      return dataSets;
    }

    protected abstract object CreateDataSet(string dataSetName, DataSetInfo dataSetInfo, BinaryReader reader);
  }

}
