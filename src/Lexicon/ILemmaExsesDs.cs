namespace IxvoNo.Lexicon;

/// <summary>
/// The store of example ids by lemma (table LemmaExses).
/// </summary>
public interface ILemmaExsesDs : IDisposable
{
}
