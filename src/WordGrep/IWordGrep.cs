namespace IxvoNo.WordGrep;

/// <summary>
/// A word search: picks the words of a word list that match a search string.
/// </summary>
public interface IWordGrep
{
    /// <summary>
    /// Yields the words of wordList that match searchString. With excludePhrase, entries holding a
    /// space are left out (the scrabble, wildcard and sound-alike searches keep them when
    /// searchString holds a space).
    /// </summary>
    IEnumerable<string> Grep(string? searchString, IEnumerable<string> wordList, bool excludePhrase);
}
