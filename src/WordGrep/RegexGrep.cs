/*
 * Filters a word list lazily with a case-insensitive regular expression, optionally skipping
 * entries that contain a space. Subclasses reuse GrepRegex by passing a derived expression along
 * with the raw pattern, and can set PostCheckFunc to give it the final say on each regex match.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.WordGrep;

public class RegexGrep : BaseWordGrep
{
    private readonly ILogger _logger;
    /// <summary>
    /// Optional extra filter, called with the matching word and the raw pattern; when it is null,
    /// every regex match is returned.
    /// </summary>
    protected Func<string, string, bool> PostCheckFunc;

    public RegexGrep(ILogger logger)
    {
        _logger = logger;
    }

    public override IEnumerable<string> Grep(string searchString, IEnumerable<string> wordList,
        bool excludePhrase)
    {
        // A Regex pattern as the search string, i.e. no pre-transformation
        return GrepRegex(searchString, searchString, wordList, excludePhrase);
    }
    
    /// <summary>
    /// Because this is an iterator, the null check on wordList fires only when enumeration starts,
    /// not when GrepRegex is called.
    /// </summary>
    protected IEnumerable<string> GrepRegex(string regexString, string pattern, IEnumerable<string> wordList, bool excludePhrase)
    {
        if (wordList == null)
        {
            throw new ArgumentNullException("wordList");
        }

        if (regexString.IsNullOrEmpty())
        {
            yield break;
        }
            if (pattern.IsNullOrEmpty())
            {
                yield break;
            }

            // An invalid expression is logged as a warning and gives an empty result instead of an
            // exception.
            Regex? rx;
            try
            {
                rx = new Regex(regexString, RegexOptions.IgnoreCase);
            }
            catch
            {
                _logger.LogWarning("Malformed regular expression: {RegexString}", regexString);
                yield break;
            }
            
            foreach (var word in wordList)
            {
                if (excludePhrase)
                {
                    if (word.Contains(" "))
                    {
                        continue;
                    }
                }

                if (!rx.Match(word).Success)
                {
                    continue;
                }

                if (PostCheckFunc is not null)
                {
                    if (!PostCheckFunc(word, pattern ?? string.Empty))
                        continue;
                }
                yield return word;
            }
    }
}
