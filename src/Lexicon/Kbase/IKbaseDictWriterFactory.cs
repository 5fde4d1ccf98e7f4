/*
 * Makes a Kbase dictionary writer from a header builder and keyed entry groups.
 */
namespace IxvoNo.Lexicon.Kbase;

public interface IKbaseDictWriterFactory
{
    ILexiconWriter CreateWriter(LexiconHeader.Builder headerBuilder,
        IReadOnlyDictionary<string, IEnumerable<IDataSetEntry<string, KbaseDictEntryContent>>> entriesTable);
}
