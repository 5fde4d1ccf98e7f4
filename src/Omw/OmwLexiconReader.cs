/*
 * Reads a compiled OMW lexicon through the LexiconReader base, working from its header and its
 * named data sets. Lemma lookups search the lemma data set by string through either the primary or
 * the DAWG index, and can filter the hits by part of speech. Synset lookups build a
 * (part-of-speech byte, offset) key and search the synset primary index. CreateDataSet pairs each
 * data set name with the same key and content ops that the lookups use. Every lookup returns a new
 * empty list rather than null when the data set or the key is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.File;
using IxvoNo.Lexicon;
using IxvoNo.WordNet;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Omw
{
    public class OmwLexiconReader : LexiconReader, IOmwLexiconReader
    {
        public string Title { get; set; } = string.Empty;
        public OmwLexiconReader(IFileStore fileStore, ILogger<OmwLexiconReader> logger)
            : base(fileStore, logger)
        {
        }

        /// <summary>
        /// The cast expects the header to be an OmwLexiconHeader, as LexiconHeaderBuilderType names
        /// OmwLexiconHeader.Builder; a header of any other type throws InvalidCastException.
        /// </summary>
        public OmwLexiconHeader OmwLexiconHeader => (OmwLexiconHeader)LexiconHeader;

        protected override Type LexiconHeaderBuilderType => typeof(OmwLexiconHeader.Builder);
        
        /// <summary>
        /// Lookup the synsets by given <paramref name="posFlag"/> and <paramref name="synsetOffset"/>.
        /// </summary>
        /// <param name="synsetOffset"></param>
        /// <param name="posFlag"></param>
        /// <returns>The list of item entries if found. It never return null.</returns>
        public IReadOnlyList<OmwSynsetContent> LookupSynsets(int synsetOffset, PartOfSpeechFlag posFlag)
        {
            // Unlike the lemma lookups, Unknown is not a wildcard here, because a synset key needs
            // a concrete part of speech.
            if (posFlag == PartOfSpeechFlag.Unknown)
                throw new System.ArgumentException("posFlag");

            var dataSet = GetDataSet<Tuple<byte, int>, OmwSynsetContent>(OmwLexiconDef.SynsetDataSetName);
            if (dataSet == null)
                return new List<OmwSynsetContent>();

            var keyOp = new SynsetKeyOp();
            var contentOp = new SynsetContentOp(LexiconHeader.LanguageTable);
            var valueOp = new ValueOp<Tuple<byte, int>, OmwSynsetContent>(keyOp, contentOp);
            var posByte = PartOfSpeechDef.FlagToByte(posFlag);
            // The tuple order is (part-of-speech byte, offset), the same as OmwTabItem.SynsetKey
            // builds at parse time and SynsetKeyOp writes.
            var key = Tuple.Create(posByte, synsetOffset);
            var pair = dataSet.FindByIndexKey<Tuple<byte, int>>(key,
                valueOp, OmwLexiconDef.SynsetPrimaryIndexName);
            // IsDefault marks a missing key, and a found pair may still have null Contents; both
            // cases fall back to a new empty list.
            if (pair.IsDefault())
                return new List<OmwSynsetContent>();
            return pair.Value.Contents ?? new List<OmwSynsetContent>();
        }

        /// <summary>
        /// Lookup the lemmas by given <paramref name="searchString"/> and
        /// <paramref name="partOfSpeechFlag"/> using Trie indexes.
        /// </summary>
        /// <param name="searchString"></param>
        /// <param name="partOfSpeechFlag"></param>
        /// <returns></returns>
        public IReadOnlyList<OmwLemmaContent> LookupLemmas(string searchString,
            PartOfSpeechFlag partOfSpeechFlag = PartOfSpeechFlag.Unknown)
        {
            return LookupLemmas(searchString, partOfSpeechFlag, OmwLexiconDef.LemmaPrimaryIndexName);
        }

        /// <summary>
        /// Lookup the lemmas by given <paramref name="searchString"/> and
        /// <paramref name="partOfSpeechFlag"/> using Dawg indexes.
        /// </summary>
        /// <param name="searchString"></param>
        /// <param name="partOfSpeechFlag"></param>
        /// <returns></returns>
        public IReadOnlyList<OmwLemmaContent> DawgLookupLemmas(string searchString,
            PartOfSpeechFlag partOfSpeechFlag = PartOfSpeechFlag.Unknown)
        {
            return LookupLemmas(searchString, partOfSpeechFlag, OmwLexiconDef.LemmaDawgIndexName);
        }

        public HtmlResult LookupHtmlResult(string searchString, string? langCode = null)
        {
            if (string.IsNullOrWhiteSpace(searchString))
                return HtmlResult.Empty;
            // Searches every part of speech through the primary index and uses only the first hit.
            var lemmas = LookupLemmas(searchString);
            if (lemmas.Count == 0)
                return HtmlResult.Empty;
            // The HTML content is the synset key string of that first hit: an offset of 1740 gives
            // "00001740-" followed by its part-of-speech character.
            return new HtmlResult.Builder
            {
                HeadWord = searchString,
                HtmlContent = $"{lemmas[0].SynsetOffset:d8}-{PartOfSpeechDef.ByteToChar(lemmas[0].PosByte)}"
            }.Build();
        }

        public TextResult LookupTextResult(string searchString, string? langCode = null)
        {
            if (string.IsNullOrWhiteSpace(searchString))
                return TextResult.Empty;
            // Only blank input gets an answer; any other search string throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
        
        public string ShortName => LexiconHeader.ShortName;

        public string Name => LexiconHeader.Name;

        public string FromLangTag => LexiconHeader.SourceLangCode;

        public string ToLangTag => LexiconHeader.TargetLangCode;

        #region private functions

        /// <summary>
        /// Shared by the primary and DAWG lookups, which differ only in indexName. With Unknown,
        /// the stored list is returned as it is. Otherwise a new list keeps only the contents whose
        /// PosByte maps back to the requested flag, so a lemma stored under another part of speech
        /// yields an empty list.
        /// </summary>
        private IReadOnlyList<OmwLemmaContent> LookupLemmas(string searchString, PartOfSpeechFlag partOfSpeechFlag,
            string indexName)
        {
            var dataSet = GetDataSet<string, OmwLemmaContent>(OmwLexiconDef.LemmaDataSetName);
            if ( dataSet == null)
                return new List<OmwLemmaContent>();
            var valueOp = new ValueOp<string, OmwLemmaContent>(new StringKeyOp(), new LemmaContentOp(LexiconHeader.LanguageTable));
            var pair = dataSet.FindByIndexKey(searchString, valueOp, indexName);
            if (pair.IsDefault())
                return new List<OmwLemmaContent>();
            if (partOfSpeechFlag == PartOfSpeechFlag.Unknown)
                return pair.Value.Contents ?? new List<OmwLemmaContent>();
            var lemmaContents = new List<OmwLemmaContent>();
            if (pair.Value.Contents != null)
            foreach (var lemmaContent in pair.Value.Contents)
            {
                if (partOfSpeechFlag == PartOfSpeechDef.ByteToFlag(lemmaContent.PosByte))
                    lemmaContents.Add(lemmaContent);
            }

            return lemmaContents;
        }

        protected override object CreateDataSet(string dataSetName, DataSetInfo dataSetInfo, BinaryReader reader)
        {
            
            if (dataSetName.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(dataSetName));
            if (dataSetInfo == null)
                throw new ArgumentNullException(nameof(dataSetInfo));
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            
            // Each branch pairs a data set name with the key and content ops also used by the
            // lookups above and by OmwLexiconWriter, so the bytes are read in the layout they were
            // written in.
            if (dataSetName == OmwLexiconDef.LemmaDataSetName)
                return new DatasetReader<string, OmwLemmaContent>(reader,
                    new ValueOp<string, OmwLemmaContent>(new StringKeyOp(), new LemmaContentOp(LexiconHeader.LanguageTable)), dataSetInfo, _logger);
            else if (dataSetName == OmwLexiconDef.SynsetDataSetName)
                return new DatasetReader<Tuple<byte, int>, OmwSynsetContent>(reader,
                    new ValueOp<Tuple<byte, int>, OmwSynsetContent>(new SynsetKeyOp(), new SynsetContentOp(LexiconHeader.LanguageTable)), dataSetInfo, _logger);
            // Any other data set name is rejected.
            throw new ArgumentException("unknow dataset " + dataSetName);
        }
        #endregion
    }
}
