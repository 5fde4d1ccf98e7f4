namespace IxvoNo.WordGrep;

/// <summary>
/// The base of the word searches.
/// </summary>
public abstract class BaseWordGrep : IWordGrep
{
    /// <inheritdoc />
    public abstract IEnumerable<string> Grep(string? searchString, IEnumerable<string> wordList,
        bool excludePhrase);
}
