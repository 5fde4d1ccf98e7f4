/*
 * Reads and writes one synset content record: a language index byte, an attribute byte, a sub id
 * byte, and then the content as a BinaryWriter length-prefixed string. Language codes are stored
 * as their position in the shared language table, so the writer and reader must use the same
 * table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxvoNo.Internal.Extensions;
using IxvoNo.Lexicon;
using Microsoft.Extensions.Logging.Abstractions;

namespace IxvoNo.Omw
{
    public class SynsetContentOp : IContentOp<Tuple<byte, int>, OmwSynsetContent>
    {
        private readonly List<string> _languageTable;

        public SynsetContentOp(List<string> languageTable)
        {
            _languageTable = languageTable ?? new List<string>();
        }

        public OmwSynsetContent Read(BinaryReader reader, Tuple<byte, int> key)
        {
            var langIndex = reader.ReadByte();
            // The key argument is not used, and an index past the end of the table throws
            // ArgumentOutOfRangeException.
            var langCode = _languageTable[langIndex];
            var attribute = reader.ReadByte();
            var subId = reader.ReadByte();
            var content = reader.ReadString();
            return new OmwSynsetContent
            {
                LangCode = langCode,
                Attribute = attribute,
                SubId = subId,
                Content = content,
            };
        }

        public void Write(BinaryWriter writer, Tuple<byte, int> key, OmwSynsetContent item)
        {
            // Codes match case-insensitively and the first match wins, so "ENG" is stored with the
            // index of "eng".
            var langIndex = _languageTable.FindIndex(s =>
                s.EqualsOrdinalIgnoreCase(item.LangCode));
            if (langIndex < 0)
                throw new IndexOutOfRangeException(item.LangCode + " not in languageTable");
            if (langIndex > byte.MaxValue)
                throw new IndexOutOfRangeException(item.LangCode + " is out of bound of byte");
            writer.Write((byte)langIndex);
            writer.Write(item.Attribute);
            writer.Write(item.SubId);
            writer.Write(item.Content);
        }
    }
}
