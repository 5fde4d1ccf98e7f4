/*
 * Chunks POS-tagged English tokens with a maximum-entropy model read from a binary GIS model file
 * through the file store, then groups the chunker's labels into SentenceChunk objects.
 * ValidOutcome rejects an "I-" label that cannot continue the previous label. The string overload
 * parses "word/tag" input before calling the array overload.
 */
using IxvoNo.Internal.File;
using IxvoNo.SharpEntropy;
using IxvoNo.SharpEntropy.IO;
using System;
using System.Collections.Generic;

namespace IxvoNo.OpenNlp.Chunker
{
    public class EnglishTreebankChunker : MaximumEntropyChunker
    {
        public EnglishTreebankChunker(IFileStore fileStore, string modelFile)
            : base(new GisModel(new BinaryGisModelReader(fileStore, modelFile)))
        {
        }

        /// <summary>
        /// An "I-" label is valid only after a non-"O" label of the same type. After "B-NP", "I-NP"
        /// passes and "I-VP" fails, and an "I-" label always fails at the start of the sequence.
        /// </summary>
        protected internal override bool ValidOutcome(string outcome, OpenNlp.Util.Sequence sequence)
        {
            if (outcome.StartsWith("I-"))
            {
                string[] tags = sequence.Outcomes.ToArray();
                int previousTagPosition = tags.Length - 1;
                if (previousTagPosition == -1) return false;
                string previousTag = tags[previousTagPosition];
                if (previousTag == "O") return false;
                if (previousTag.Substring(2) != outcome.Substring(2)) return false;
            }
            return true;
        }

        public List<SentenceChunk> GetChunks(string[] tokens, string[] tags)
        {
            List<SentenceChunk> chunks = new List<SentenceChunk>();

            string[] results = Chunk(tokens, tags);

            SentenceChunk chunk = null;
            for (int i = 0, l = results.Length; i < l; i++)
            {
                // Each "B-" or "O" label closes the current chunk and opens a new one. So every
                // "O" token sits in its own untagged chunk, while "I-" tokens join the current
                // chunk.
                if (results[i].StartsWith("B-") || results[i] == "O") {
                    if (chunk != null) {
                        chunks.Add(chunk);
                    }
                    // The number of finished chunks gives the new chunk's position in the
                    // sentence.
                    int index = chunks.Count;
                    if (results[i].Length > 2) {
                        chunk = new SentenceChunk(results[i].Substring(2), index);
                    } else {
                        chunk = new SentenceChunk(index);
                    }
                }

                string token = tokens[i];
                string tag = tags[i];
                int indexInChunk = chunk.TaggedWords.Count;
                TaggedWord taggedWord = new TaggedWord(token, tag, indexInChunk);
                chunk.TaggedWords.Add(taggedWord);
            }
            chunks.Add(chunk);

            return chunks;
        }

        public List<SentenceChunk> GetChunks(string data)
        {
            // Input is space-separated "word/tag" pairs, and a word without a tag gets ".". For
            // example, "dogs/NNS bark" gives tokens [dogs, bark] and tags [NNS, .].
            string[] tmp = data.Split(' ');
            string[] tokens = new string[tmp.Length];
            string[] tags = new string[tmp.Length];
            for (int i = 0, l = tmp.Length; i < l; i++)
            {
                string[] word = tmp[i].Split('/');
                tokens[i] = word[0];
                tags[i] = word.Length > 1 ? word[1] : ".";
            }
            return GetChunks(tokens, tags);
        }
    }
}
