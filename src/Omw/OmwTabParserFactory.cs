/*
 * Creates OMW tab-file parsers preloaded with a default header builder. That builder sets WordNet
 * version 3.0, target language "eng", and a lemma data set and a synset data set, both without
 * links.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Lexicon;
using IxvoNo.Lexicon.Index;
using System.Collections.Generic;
using System.IO;

namespace IxvoNo.Omw
{
    public class OmwTabParserFactory : IOmwTabParserFactory
    {
        public IOmwTabFileParser CreateParser(Stream tabStream, ILogger log)
        {
            // The logger goes to both the constructor and the Log property. Each call builds a
            // fresh header builder, so parsers never share one.
            return new OmwTabFileParser(tabStream, log)
            {
                HeaderBuilder = GetDefaultHeaderBuilder(),
                Log = log
            };
        }

        private LexiconHeader.Builder GetDefaultHeaderBuilder()
        {
            // The lemma data set carries both a binary primary index and a DAWG index.
            DataSetInfo.Builder lemmaDataSetInfoBuilder = new DataSetInfo.Builder()
            {
                Config = { HasLinks = false },
                IndexInfos = new Dictionary<string, IndexInfo>
                {
                    {
                        OmwLexiconDef.LemmaPrimaryIndexName,
                        new IndexInfo { Config = new IndexConfig { Type = IndexType.Binary } }
                    },
                    {
                        OmwLexiconDef.LemmaDawgIndexName,
                        new IndexInfo { Config = new IndexConfig { Type = IndexType.Dawg } }
                    }
                }
            };
            // The synset data set has only a binary index, registered under the name "binary".
            DataSetInfo.Builder synsetDataSetInfoBuilder = new DataSetInfo.Builder()
            {
                Config = { HasLinks = false },
                IndexInfos = new Dictionary<string, IndexInfo>
                {
                    {
                        OmwLexiconDef.SynsetPrimaryIndexName,
                        new IndexInfo { Config = new IndexConfig { Type = IndexType.Binary } }
                    }
                }
            };
            // Data set and index keys come from OmwLexiconDef, so changing a name there changes
            // the names written into the header.
            return new OmwLexiconHeader.Builder()
            {
                Signature = LexiconDef.MakeSignature(1),
                WordNetVersion = "3.0",
                TargetLangCode = "eng",
                DataSetInfos = new Dictionary<string, DataSetInfo.Builder>
                {
                    { OmwLexiconDef.LemmaDataSetName, lemmaDataSetInfoBuilder},
                    { OmwLexiconDef.SynsetDataSetName, synsetDataSetInfoBuilder},
                }
            };
        }
    }
}
