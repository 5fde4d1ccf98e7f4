/*
 * Writes a data set forward and then patches it: an 8-byte size field, then every entry, then
 * indexes built from each entry's offset relative to the content start. When links are enabled,
 * the entries are written again over themselves with real link offsets. Finally the size field is
 * rewritten and the stream is left at its end. The builder's Offset, ContentOffset, ItemCount,
 * ContentSize and Size are set along the way, so it is ready for Build only after WriteDataSet.
 */
using IxvoNo.Lexicon.Index;

namespace IxvoNo.Lexicon;

public class DatasetWriter<TId, TContent>: IDatasetWriter
{
    public IEnumerable<IDataSetEntry<TId, TContent>> Entries { get; set; }
    public IEnumerable<IIndexWriter> IndexWriters { get; set; }

    public DataSetInfo.Builder DataSetInfoBuilder { get; set; }

    public IValueOp<TId, TContent> ValueOp { get; set; }

    public void WriteDataSet(BinaryWriter writer)
    {
        if (Entries == null)
        {
            throw new ArgumentNullException(nameof(Entries));
        }

        if (ValueOp == null)
        {
            throw new ArgumentNullException(nameof(ValueOp));
        }

        if (DataSetInfoBuilder == null)
        {
            throw new ArgumentNullException(nameof(DataSetInfoBuilder));
        }

        var entryOffsets = new Dictionary<TId, int>();
        var entryCount = 0;

        // write data
        DataSetInfoBuilder.Offset = writer.BaseStream.Position;
        writer.Write(DataSetInfoBuilder.Size);      //dummy
        // Size is a long, so content starts 8 bytes after Offset. For example, Offset 100 gives
        // ContentOffset 108, and the first entry gets offset 0.
        DataSetInfoBuilder.ContentOffset = DataSetInfoBuilder.Offset + 8;

        // Materialized once so the second pass walks the same entries in the same order.
        var entries = Entries.ToArray();      // Maybe need old entries in the next.
        foreach (var entry in entries)
        {
            if (entry.Key == null)
            {
                throw new InvalidOperationException();
            }

            // Offsets must fit an int because the offset map handed to links and indexes stores
            // ints.
            var curPosition = writer.BaseStream.Position - DataSetInfoBuilder.ContentOffset;   // Offset from content offset
            if (curPosition < Int32.MinValue || curPosition >= Int32.MaxValue)
            {
                throw new Exception($"data entry offset({curPosition}) out of bound of int");
            }

            var offset = (int) curPosition;

            var key = entry.Key;
            // A duplicate key overwrites the earlier offset, so links and indexes point to the
            // last entry with that key.
            entryOffsets[key] = offset;

            if (DataSetInfoBuilder.Config.HasLinks)
            {
                ValueOp.Write(writer, entry.Key, entry, supportLink: true, null);
            }
            else
            {
                ValueOp.Write(writer, entry.Key, entry, supportLink: false, null);
            }
            entryCount++;
        }
        DataSetInfoBuilder.ItemCount = entryCount;

        DataSetInfoBuilder.ContentSize = writer.BaseStream.Position - DataSetInfoBuilder.ContentOffset;

        // Indexes
        WriteIndexes(writer, entryOffsets);
        var endPosition = writer.BaseStream.Position;

        // Overwriting in place stays aligned only if each entry serializes to the same byte length
        // in both passes.
        if (DataSetInfoBuilder.Config.HasLinks)
        {
            // backfill linked data's offset
            writer.BaseStream.Seek(DataSetInfoBuilder.ContentOffset, SeekOrigin.Begin);
            foreach (var entry in entries)
            {
                if (entry.Key == null)
                {
                    continue;
                }

                ValueOp.Write(writer, entry.Key, entry, supportLink: true, entryOffsets);
            }
        }

        // Size is measured from Offset to the end of the indexes, recorded before any backfill.
        DataSetInfoBuilder.Size = endPosition - DataSetInfoBuilder.Offset;
        writer.BaseStream.Seek(DataSetInfoBuilder.Offset, SeekOrigin.Begin);
        writer.Write(DataSetInfoBuilder.Size);
        // Returns to the stream end so later writes append after the data set.
        writer.Seek(0, SeekOrigin.End);
    }

    /// <summary>
    /// Skipped when the builder declares no indexes. Otherwise the number of index writers must
    /// equal the number of declared indexes, or LexiconException is thrown after all of them have
    /// already written.
    /// </summary>
    private void WriteIndexes(BinaryWriter writer, IDictionary<TId, int> entryOffsets)
    {
        var indexInfos = DataSetInfoBuilder?.IndexInfos;
        if (indexInfos == null || indexInfos.Count == 0)
        {
            return;
        }

        if (IndexWriters == null)
        {
            throw new LexiconException(nameof(IndexWriters));
        }
        if (ValueOp == null)
        {
            throw new ArgumentNullException(nameof(ValueOp));
        }

        var writeIndexes = 0;
        foreach (var indexWriter in IndexWriters)
        {
            indexWriter.WriteIndex(writer, entryOffsets, ValueOp.KeyOp);
            writeIndexes++;
        }

        if (writeIndexes != indexInfos.Count)
        {
            throw new LexiconException($"Wrong item count ({writeIndexes}) in {nameof(IndexWriters)}, should be {indexInfos.Count}");
        }
    }
}
