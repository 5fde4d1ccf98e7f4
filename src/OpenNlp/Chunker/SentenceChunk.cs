/*
 * Holds one chunk's position in the sentence, its optional tag and its tagged words. ToString
 * prints the tag and then each word's own string form inside brackets, and leaves out the tag
 * prefix when the tag is null or empty.
 */
using System.Collections.Generic;

namespace IxvoNo.OpenNlp.Chunker
{
    /// <summary>
    /// Represent a chunk in sentence
    /// </summary>
    public class SentenceChunk
    {
        public int IndexInSentence { get; set; }
        public string Tag { get; set; }
        public List<TaggedWord> TaggedWords { get; set; }

        public SentenceChunk(int index)
        {
            IndexInSentence = index;
            TaggedWords = new List<TaggedWord>();
        }

        public SentenceChunk(string tag, int index) : this(index)
        {
            Tag = tag;
        }

        public override string ToString()
        {
            return $"[{(!string.IsNullOrEmpty(Tag) ? Tag + " " : "")}{string.Join(" ", TaggedWords)}]";
        }
    }
}
