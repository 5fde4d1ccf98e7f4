/*
 * Handles synset keys of (part-of-speech byte, offset): a 5-byte binary form, a string form, and
 * an ordering by part of speech and then offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxvoNo.Lexicon;
using IxvoNo.WordNet;

namespace IxvoNo.Omw
{
    public class SynsetKeyOp : IKeyOp<Tuple<byte, int>>
    {
        private class SynsetKeyComparer : IComparer<Tuple<byte, int>>
        {
            public int Compare(Tuple<byte, int>? x, Tuple<byte, int>? y)
            {
                // For example, (1, 900) sorts before (2, 10), because the part-of-speech byte is
                // compared before the offset.
                if (x.Item1 > y.Item1 || ((x.Item1 == y.Item1) && (x.Item2 > y.Item2)))
                    return 1;
                if (x.Item1 == y.Item1 && x.Item2 == y.Item2)
                    return 0;
                return -1;
            }
        }
        public IComparer<Tuple<byte, int>> Comparer { get; } = new SynsetKeyComparer();

        public string GetStringKey(Tuple<byte, int> key)
        {
            return $"{key.Item2:d8}-{PartOfSpeechDef.ByteToChar(key.Item1)}";
        }
        public Tuple<byte, int> Read(BinaryReader reader)
        {
            var posByte = reader.ReadByte();
            // The Int32 is read little-endian, matching BinaryWriter, so a key is one byte
            // followed by four offset bytes.
            var synsetOffset = reader.ReadInt32();
            return new Tuple<byte, int>(posByte, synsetOffset);
        }

        public void Write(BinaryWriter writer, Tuple<byte, int> key)
        {
            writer.Write(key.Item1);
            writer.Write(key.Item2);
        }
    }
}
