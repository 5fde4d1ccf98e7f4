namespace IxvoNo.Lexicon;

/// <summary>
/// A lite lemma lexicon layered over a main, a cache (ex) and a user lexicon.
/// </summary>
public interface IExLiteLemmaLexicon : IEditableLiteLemmaLexicon
{
}
