using Microsoft.Extensions.Logging;

namespace IxvoNo.WordGrep;

/// <summary>
/// A scrabble search whose words use exactly the given letters, each as often as given.
/// </summary>
public class AnagramGrep : ScrabbleGrep
{
    public AnagramGrep(ILogger<AnagramGrep> logger) : base(logger)
    {
        // Replaces the scrabble test, which would let tiles be left over.
        PostCheckFunc = (wordToCheck, pattern) => ScrabbleUtils.CheckScrabble(wordToCheck, pattern, true);
    }
}
