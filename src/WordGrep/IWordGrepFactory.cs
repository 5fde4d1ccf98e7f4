namespace IxvoNo.WordGrep;

/// <summary>
/// Creates the word searches.
/// </summary>
public interface IWordGrepFactory
{
    /// <summary>Words that sound like the search string.</summary>
    IWordGrep CreateSouldLikeGrep();

    /// <summary>Words matching a wildcard pattern ("*" and "?").</summary>
    IWordGrep CreateWildcardGrep();

    /// <summary>Words matching a regular expression.</summary>
    IWordGrep CreateRegExGrep();

    /// <summary>Words built from the given letters.</summary>
    IWordGrep CreateScrabbleGrep();

    /// <summary>Words built from exactly the given letters.</summary>
    IWordGrep CreateAnagramGrep();
}
