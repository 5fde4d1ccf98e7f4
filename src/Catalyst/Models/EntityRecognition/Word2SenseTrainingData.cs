/*
 * Holds hash counts, senses, words and word shapes gathered during training, plus running totals
 * of documents and tokens, stored as a MessagePack map keyed by property name.
 */
using System.Collections.Generic;
using MessagePack;

namespace IxvoNo.Catalyst.Models.EntityRecognition
{
    [MessagePackObject(keyAsPropertyName: true)]
    public class Word2SenseTrainingData
    {
        public Dictionary<ulong, int> HashCount { get; set; }
        public Dictionary<ulong, ulong[]> Senses { get; set; }
        public Dictionary<ulong, string> Words { get; set; }
        public Dictionary<string, ulong> Shapes { get; set; }
        public Dictionary<string, string[]> ShapeExamples { get; set; }
        public long SeenDocuments { get; set; }
        public long SeenTokens { get; set; }
    }
}
