/*
 * Represents one parsed line of an OMW tab file, with builders for its synset key and converters
 * to the lemma and synset contents stored in the lexicon.
 */
using System;
using System.Collections.Generic;
using IxvoNo.WordNet;

namespace IxvoNo.Omw
{
    public class OmwTabItem
    {
        public int SynsetOffset { get; set; }
        public byte PosByte { get; set; }
        public byte LangIndex { get; set; }
        public byte Attribute { get; set; }
        public byte SubId { get; set; }
        public string Content { get; set; } = string.Empty;

        /// <summary>
        /// For example, offset 1740 gives "00001740-" plus the part-of-speech character, the same
        /// form SynsetKeyOp.GetStringKey produces.
        /// </summary>
        public string SynsetStringKey => $"{SynsetOffset:d8}-{PartOfSpeechDef.ByteToChar(this.PosByte)}";
        public Tuple<byte, int> SynsetKey => Tuple.Create(this.PosByte, this.SynsetOffset);
        /// <summary>
        /// The lemma text is not copied because it serves as the entry key; LangIndex must be a
        /// valid position in the table.
        /// </summary>
        public OmwLemmaContent ToLemmaContent(List<string> languageTable)
        {
            return new OmwLemmaContent
            {
                SynsetOffset = SynsetOffset,
                LangCode = languageTable[LangIndex],
                PosByte = PosByte
            };
        }
        
        public OmwSynsetContent ToSynsetContent(List<string> languageTable)
        {
            return new OmwSynsetContent
            {
                Attribute = Attribute,
                LangCode = languageTable[LangIndex],
                Content = Content,
                SubId = SubId
            };
        }
    }
}
