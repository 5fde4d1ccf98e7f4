/*
 * Extends the lexicon header with a WordNet version that only the nested builder sets, after the
 * base Build<T> has created the header.
 */
using IxvoNo.Lexicon;

namespace IxvoNo.Omw
{
    public class OmwLexiconHeader : LexiconHeader
    {
        public string WordNetVersion { get; private set; }

        public new class Builder : LexiconHeader.Builder
        {
            public string WordNetVersion { get; set; }

            public override LexiconHeader Build()
            {
                OmwLexiconHeader header = Build<OmwLexiconHeader>();
                header.WordNetVersion = WordNetVersion;
                return header;
            }
        }
    }
}
