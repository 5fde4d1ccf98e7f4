namespace IxvoNo.WordGrep;

/// <summary>
/// A source of words to search.
/// </summary>
public interface IWordListProvider : IDisposable
{
    /// <summary>The words, read anew on each enumeration.</summary>
    IEnumerable<string> WordList { get; }
}
