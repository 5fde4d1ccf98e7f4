namespace IxvoNo.Lexicon;

public interface IExsLexiconFactory
{
    /// <summary>
    /// A missing file gives a DummyExsLexicon.
    /// </summary>
    IExsLexicon Create(string filePath);
}
