namespace IxvoNo.OpenNlp.Chunker
{
    /// <summary>
    /// A word of a chunk with its part-of-speech tag and its place in the chunk.
    /// </summary>
    public class TaggedWord
    {
        public TaggedWord(string word, string tag, int indexInChunk)
        {
            Word = word;
            Tag = tag;
            IndexInChunk = indexInChunk;
        }

        public string Word { get; }
        public string Tag { get; }
        public int IndexInChunk { get; }

        /// <summary>
        /// The word alone, as <see cref="SentenceChunk.ToString"/> lists it.
        /// </summary>
        public override string ToString() => Word;
    }
}
