namespace IxvoNo.Lexicon;

/// <summary>
/// A lexicon that answers with its own entry type.
/// </summary>
public interface IRawLexicon<T> : IDisposable
{
    T Lookup(string searchString, string? langCode = null);
}
