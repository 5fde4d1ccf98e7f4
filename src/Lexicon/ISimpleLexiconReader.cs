namespace IxvoNo.Lexicon;

/// <summary>
/// A lexicon file with string keys, looked up as a literal lexicon.
/// </summary>
public interface ISimpleLexiconReader : ILexiconReader, ILiteralLexicon
{
}
