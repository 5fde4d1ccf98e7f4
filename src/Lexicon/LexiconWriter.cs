/*
 * Writes a lexicon as a signature, a JSON header, and then the dataset bodies. The header records
 * values that are only known once the datasets are written. WriteLexiconStream therefore writes
 * the header first with zero padding, writes each dataset, then seeks back and overwrites the
 * header, failing if the new one is longer than the space it had. SimpleLexiconWriter turns
 * EntriesTable into one DatasetWriter per header dataset, each with index writers built from that
 * dataset's IndexInfos. HeaderBuilder must be set before writing.
 */
using IxvoNo.Internal;
using IxvoNo.Internal.File;
using IxvoNo.Lexicon.Index;
using Microsoft.Extensions.Logging;
using System.Text;
using System.Text.Json;

namespace IxvoNo.Lexicon
{
  public abstract class LexiconWriter : ILexiconWriter
  {
    private readonly FileLexiconHelper _fileLexiconHelper;
    protected readonly ILogger _logger;

    public LexiconWriter(IFileStore fileStore, ILogger logger)
    {
      _logger = logger;
      _fileLexiconHelper = new FileLexiconHelper(fileStore, logger);
    }

    /// <summary>
    /// Required by WriteLexiconStream. Its DataSetInfos order decides the order in which datasets
    /// are written.
    /// </summary>
    public LexiconHeader.Builder? HeaderBuilder { get; set; }

    public void CreateLexiconFile(string lexiconFilePath)
    {
      // FileLexiconHelper creates the file and hands its stream to WriteLexiconStream.
      _fileLexiconHelper.CreateLexiconFile(lexiconFilePath, WriteLexiconStream);
    }

    public void WriteLexiconStream(Stream lexiconStream)
    {
      if (!lexiconStream.CanWrite)
        throw new ArgumentException("lexiconStream can't write.");
      if (!lexiconStream.CanSeek)
        throw new ArgumentException("lexiconStream can't seek.");

      if (HeaderBuilder == null)
        throw new InvalidOperationException();

      try
      {
        // Must return writers in the same order as HeaderBuilder.DataSetInfos, and at least one
        // per entry, because the loop below pairs them by position.
        IReadOnlyList<IDatasetWriter> dataSetWriters = CreateDatasetWriters(HeaderBuilder);
        if (dataSetWriters == null)
          throw new LexiconException("CreateDatasetWriters failed");

        using (BinaryWriter writer = new BinaryWriter(lexiconStream, Encoding.UTF8, true))
        {
          long position0 = writer.BaseStream.Position;

          // Example: 3 datasets reserve 600 zero bytes after the first header.
          int blankHeaderJsonStringSize = 200 * dataSetWriters.Count;     //Add sufficient capacity.

          //Writing without DataSetInfo.Builder.Index which is unknown yet.
          WriteLexiconHeader(writer, HeaderBuilder, blankHeaderJsonStringSize);

          long position1 = writer.BaseStream.Position;      //measure the size of the LexiconHeader json.
          // Includes the padding, so it is the most room the rewritten header may take.
          long headerSize = position1 - position0;

          int i = 0;
          foreach (var kvp in HeaderBuilder.DataSetInfos)
          {
            dataSetWriters[i].WriteDataSet(writer);
            ++i;
          }

          //Now ds.Write fills builder.Index.
          writer.BaseStream.Seek(position0, SeekOrigin.Begin);
          // Rewritten with no padding over the first copy. Any bytes of the old header and padding
          // beyond the new end are left in place.
          WriteLexiconHeader(writer, HeaderBuilder, 0);

          long size2 = writer.BaseStream.Position - position0;

          // Example: first header 150 bytes plus 600 padding gives headerSize 750. A rewrite of
          // 800 bytes throws and reports 600 + 800 - 750 = 650.
          if (size2 > headerSize)       //then we have to make sure the header size
            throw new Exception($"Extra space in header is too small, should be {blankHeaderJsonStringSize + size2 - headerSize}");

          //Back to end of stream
          writer.BaseStream.Seek(0L, SeekOrigin.End);
        }
      }
      catch (Exception e)
      {
        _logger.LogError(e, "WriteLexiconStream failed.");
        throw;
      }
    }

    protected abstract IReadOnlyList<IDatasetWriter> CreateDatasetWriters(LexiconHeader.Builder headerBuilder);

    /// <summary>
    /// The signature goes first as its own string because the JSON skips it. Serializing by runtime
    /// type keeps properties of derived builders. extraSize zero bytes follow.
    /// </summary>
    private static void WriteLexiconHeader(BinaryWriter writer, LexiconHeader.Builder headerBuilder, int extraSize = 0)
    {
      writer.Write(headerBuilder.Signature);

      string headerJsonString = JsonSerializer.Serialize(headerBuilder, headerBuilder.GetType(), JsonSerializerOptionsEx.Default);
      writer.Write(headerJsonString);

      //Ensure more space to store after refilling builder.
      for (int i = 0; i < extraSize; ++i)
        writer.Write((byte)0);
    }
  }

  public abstract class SimpleLexiconWriter<TContent> : LexiconWriter
  {
    protected SimpleLexiconWriter(IFileStore fileStore, ILogger logger)
      : base(fileStore, logger)
    {
    }

    /// <summary>
    /// Keyed by dataset name. Every key in HeaderBuilder.DataSetInfos needs an entry here, and that
    /// entry must not be null.
    /// </summary>
    public IReadOnlyDictionary<string, IEnumerable<IDataSetEntry<string, TContent>>>? EntriesTable { get; set; }

    protected override IReadOnlyList<IDatasetWriter> CreateDatasetWriters(LexiconHeader.Builder headerBuilder)
    {
      if (EntriesTable == null)
        throw new ArgumentNullException(nameof(EntriesTable));

      List<IDatasetWriter> dataSetWriters = [];

      // Writers are added in header dictionary order, which WriteLexiconStream relies on.
      foreach (var kvp in headerBuilder.DataSetInfos)
      {
        string key = kvp.Key;
        DataSetInfo.Builder dataSetInfoBuilder = kvp.Value;

        if (!EntriesTable.TryGetValue(key, out IEnumerable<IDataSetEntry<string, TContent>> entries))
          throw new ArgumentException("EntriesTable doesn't contain key " + key);

        if (entries == null)
          throw new ArgumentNullException($"EntriesTable[{key}]");

        //Could possibly be many of each type of IIndexWriter.
        List<IIndexWriter> indexWriters = CreateIndexWriters(dataSetInfoBuilder.IndexInfos.Values);

        // DataSetInfoBuilder is the same instance the header holds, so whatever the dataset writer
        // stores on it is serialized when the header is rewritten.
        DatasetWriter<string, TContent> dsw = new DatasetWriter<string, TContent>()
        {
          DataSetInfoBuilder = headerBuilder.DataSetInfos[key],
          Entries = entries,
          IndexWriters = indexWriters,
          ValueOp = new ValueOp<string, TContent>(new StringKeyOp(), ContentOp),
        };

        dataSetWriters.Add(dsw);
      }

      return dataSetWriters;
    }

    protected abstract IContentOp<string, TContent> ContentOp { get; }

    private List<IIndexWriter> CreateIndexWriters(IEnumerable<IndexInfo> indexInfos)
    {
      List<IIndexWriter> indexWriters = [];
      foreach (var indexInfo in indexInfos)
      {
        // One factory and one writer per IndexInfo, in the order the values are enumerated.
        IndexWriterFactory factory = new IndexWriterFactory();
        IIndexWriter indexWriter = factory.CreateIndexWriter(indexInfo);
        indexWriters.Add(indexWriter);
      }
      return indexWriters;
    }
  }
}
