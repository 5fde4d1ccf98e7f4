namespace IxvoNo.Lexicon.Kbase;

public interface IKbaseDictReader : ISimpleLexiconReader
{
    /// <summary>
    /// The first content stored under the word, or KbaseDictEntryContent.Empty.
    /// </summary>
    KbaseDictEntryContent Lookup(string searchString);
}
