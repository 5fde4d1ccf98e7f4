/*
 * Stores each lemma record as a fixed six-byte binary entry: a part-of-speech byte, a one-byte
 * index into a language-code table, and the synset offset as a 4-byte integer. Only the index is
 * stored, so reading must use the same table as writing. OmwLemmaContent gives value equality over
 * these three fields.
 */
using IxvoNo.Internal.Extensions;
using IxvoNo.Lexicon;
using System;
using System.Globalization;
using System.IO;

namespace IxvoNo.Omw
{
    public class LemmaContentOp : IContentOp<string, OmwLemmaContent>
    {
        private readonly System.Collections.Generic.List<string> _languageTable;

        public LemmaContentOp(System.Collections.Generic.List<string> languageTable)
        {
            // A null table becomes an empty list. Every Write then throws, and every Read fails on
            // the index lookup.
            _languageTable = languageTable ?? new System.Collections.Generic.List<string>();
        }

        public OmwLemmaContent Read(BinaryReader reader, string key)
        {
            byte posByte = reader.ReadByte();
            byte langId = reader.ReadByte();
            // A stored index past the end of the table makes the list indexer throw. The key
            // argument is not used when reading.
            string langCode = _languageTable[langId];
            int synsetOffset = reader.ReadInt32();

            return new OmwLemmaContent 
            { 
                PosByte = posByte, 
                LangCode = langCode, 
                SynsetOffset = synsetOffset 
            };
        }

        public void Write(BinaryWriter writer, string key, OmwLemmaContent item)
        {
            // The language code is matched ignoring case, so "ENG" writes the index of a stored
            // "eng". A code missing from the table is rejected before any byte is written.
            int langIndex = _languageTable.FindIndex(s => s.EqualsOrdinalIgnoreCase(item.LangCode));
            if (langIndex < 0)
                throw new ArgumentException($"Language code '{item.LangCode}' is not in the language table.", nameof(item));
            byte langId = (byte)langIndex;
            writer.Write(item.PosByte);
            writer.Write(langId);
            writer.Write(item.SynsetOffset);
        }
    }

    public class OmwLemmaContent : IEquatable<OmwLemmaContent>
    {
        public int SynsetOffset { get; set; }
        public byte PosByte { get; set; }
        public string LangCode { get; set; } = string.Empty;


        public bool Equals(OmwLemmaContent? other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // LangCode is compared case-sensitively here, unlike the lookup in Write.
            return SynsetOffset == other.SynsetOffset &&
                   PosByte == other.PosByte &&
                   string.Equals(LangCode, other.LangCode);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a base
            // instance.
            return obj.GetType() == GetType() && 
                Equals((OmwLemmaContent)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: offset 1 and PosByte 2 give (1 * 397) ^ 2 = 399 before the language
                // code is mixed in. The unchecked block lets the multiplication wrap instead of
                // throwing.
                int hash = SynsetOffset;
                hash = (hash * 397) ^ PosByte.GetHashCode();
                hash = (hash * 397) ^ (LangCode?.GetHashCode() ?? 0);
                return hash;
            }
        }

        public static bool operator ==(OmwLemmaContent? left, OmwLemmaContent? right)
        {
            // This resolves to the static object.Equals, so two nulls are equal and a null never
            // equals an instance.
            return Equals(left, right);
        }

        public static bool operator !=(OmwLemmaContent? left, OmwLemmaContent? right)
        {
            return !Equals(left, right);
        }
    }

    public class OmwLemmaDataSetEntry : DataSetEntry<string, OmwLemmaContent>
    {
    }

    public static class OmwLangCode
    {
        public static short InvalidLangId = -1;

        public static short GetLangId(string langCode)
        {
            CultureInfo culture = new CultureInfo("zh-CN");
            string s = culture.TwoLetterISOLanguageName;
            return 0;
        }

        public static string GetLangCode(short langId)
        {
            return "jpn";
        }
    }
}
