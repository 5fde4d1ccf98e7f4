/*
 * Finds words built only from the search string's letters, using no letter more often than the
 * search string supplies it.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.WordGrep;

public class ScrabbleGrep : RegexGrep
{

    public ScrabbleGrep(ILogger<ScrabbleGrep> logger) : base(logger)
    {
        PostCheckFunc += (wordToCheck, pattern) => ScrabbleUtils.CheckScrabble(wordToCheck, pattern, false);
    }

    public override IEnumerable<string> Grep(string? searchString, IEnumerable<string> wordList,
        bool excludePhrase)
    {
        searchString ??= string.Empty;
        // For 'tea' the expression is '^[tea]+$', which accepts 'tat'. The post-check then rejects
        // 'tat' because it uses 't' twice.
        var regexString = searchString.IsNullOrEmpty() ? string.Empty : "^[" + searchString + "]+$";
        var noPhrase = excludePhrase && !searchString.Contains(" ");
        
        return GrepRegex(regexString, searchString, wordList, noPhrase);
    }
}
