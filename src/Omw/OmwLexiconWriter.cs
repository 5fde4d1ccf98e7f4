/*
 * Supplies the OMW part of LexiconWriter: one dataset writer for lemmas and one for synsets. Each
 * is built from an entry sequence set on this writer and from the data set info already present in
 * the header builder. Each gets one index writer per IndexInfo of its data set, and ops bound to
 * the header builder's language table. That table must already hold every language code the
 * entries carry.
 */
using System;
using System.Collections.Generic;
using IxvoNo.Internal.File;
using IxvoNo.Lexicon;
using IxvoNo.Lexicon.Index;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Omw
{
    public class OmwLexiconWriter : LexiconWriter
    {
        public OmwLexiconWriter(IFileStore fileStore, ILogger<OmwLexiconWriter> logger)
            : base(fileStore, logger)
        {
        }
        
        /// <summary>
        /// Both entry sequences must be set before writing, as OmwLexiconWriterFactory does; a null
        /// one throws ArgumentNullException when the dataset writers are created.
        /// </summary>
        public IEnumerable<IDataSetEntry<string, OmwLemmaContent>>? LemmaEntries { get; set; }

        public IEnumerable<IDataSetEntry<Tuple<byte, int>, OmwSynsetContent>>? SynsetEntries { get; set; }

        protected override IReadOnlyList<IDatasetWriter> CreateDatasetWriters(LexiconHeader.Builder headerBuilder)
        {
            // The lemma writer is built before the synset writer, so a missing lemma sequence or
            // lemma data set info is reported first.
            return new List<IDatasetWriter>
            {
                CreateLemmaDatasetWriter(headerBuilder),
                CreateSynsetDatasetWriter(headerBuilder)
            };
        }

        private IDatasetWriter CreateLemmaDatasetWriter(LexiconHeader.Builder headerBuilder)
        {
            if (LemmaEntries == null) throw new ArgumentNullException(nameof(LemmaEntries));
            var dataSetName = OmwLexiconDef.LemmaDataSetName;
            if (!headerBuilder.DataSetInfos.TryGetValue(dataSetName, out var dataSetInfoBuilder))
                throw new ArgumentException("DataSetInfos doesn't contain key " + dataSetName);
            var indexWriters = CreateIndexWriters(dataSetInfoBuilder.IndexInfos.Values);
            return new DatasetWriter<string, OmwLemmaContent>
            {
                DataSetInfoBuilder = headerBuilder.DataSetInfos[dataSetName],
                Entries = LemmaEntries,
                IndexWriters = indexWriters,
                ValueOp = new ValueOp<string, OmwLemmaContent>(new StringKeyOp(), new LemmaContentOp(headerBuilder.LanguageTable))
            };
        }
        
        private IDatasetWriter CreateSynsetDatasetWriter(LexiconHeader.Builder headerBuilder)
        {
            if (SynsetEntries == null) throw new ArgumentNullException(nameof(SynsetEntries));
            var dataSetName = OmwLexiconDef.SynsetDataSetName;
            if (!headerBuilder.DataSetInfos.TryGetValue(dataSetName, out var dataSetInfoBuilder))
                throw new ArgumentException("DataSetInfos doesn't contain key " + dataSetName);
            var indexWriters = CreateIndexWriters(dataSetInfoBuilder.IndexInfos.Values);
            return new DatasetWriter<Tuple<byte, int>, OmwSynsetContent>
            {
                DataSetInfoBuilder = headerBuilder.DataSetInfos[dataSetName],
                Entries = SynsetEntries,
                IndexWriters = indexWriters,
                ValueOp = new ValueOp<Tuple<byte, int>, OmwSynsetContent>(new SynsetKeyOp(), new SynsetContentOp(headerBuilder.LanguageTable))
            };
        }
        private List<IIndexWriter> CreateIndexWriters(IEnumerable<IndexInfo> indexInfos)
        {
            var indexWriters = new List<IIndexWriter>();
            // A new IndexWriterFactory is made for each index, and the result keeps the order of
            // the IndexInfos.
            foreach (var indexInfo in indexInfos)
            {
                var factory = new IndexWriterFactory();
                var indexWriter = factory.CreateIndexWriter(indexInfo);
                indexWriters.Add(indexWriter);
            }
            return indexWriters;
        }
    }
}
