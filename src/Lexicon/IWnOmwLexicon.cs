namespace IxvoNo.Lexicon;

/// <summary>
/// WordNet looked up in any language through Open Multilingual Wordnet lexicons.
/// </summary>
public interface IWnOmwLexicon : ILiteralLexicon, IRawLexicon<WnLexiconEntry>
{
}
