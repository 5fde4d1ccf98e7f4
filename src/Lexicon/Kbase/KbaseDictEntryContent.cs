/*
 * Immutable dictionary entry with ids, headword, phonetic and definition. It is built only through
 * its Builder or taken from the shared Empty instance.
 */
using IxvoNo.Internal;
using IxvoNo.Internal.Bson;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Lexicon.Kbase;

public class KbaseDictEntryContent
{
    private KbaseDictEntryContent()
    {
    }

    public static KbaseDictEntryContent Empty { get; } = new KbaseDictEntryContent();

    /// <summary>
    /// Emptiness depends on Krid alone, so an entry that has text but a default Krid still counts
    /// as empty.
    /// </summary>
    public bool IsEmpty => Krid.IsDefault();

    public MongoId Krid { get; private set; }

    public MongoId RefId { get; private set; }

    public string HeadWord { get; private set; } = string.Empty;

    public string Phonetic { get; private set; } = string.Empty;

    public string Definition { get; private set; } = string.Empty;

    public class Builder
    {
        public MongoId Krid { get; set; }
        public MongoId RefId { get; set; }

        public string? HeadWord { get; set; }
        public string? Phonetic { get; set; }
        public string? Definition { get; set; }

        /// <summary>
        /// Null strings become empty strings, so built entries never expose null text.
        /// </summary>
        public KbaseDictEntryContent Build()
        {
            return new KbaseDictEntryContent()
            {
                Krid = Krid,
                RefId = RefId,
                HeadWord = HeadWord ?? string.Empty,
                Phonetic = Phonetic ?? string.Empty,
                Definition = Definition ?? string.Empty
            };
        }
    }
}
