/*
 * Filters a word list lazily to the entries that satisfy the IsLike extension against the search
 * string, optionally skipping entries with spaces.
 */
using IxvoNo.Internal.Extensions;

namespace IxvoNo.WordGrep;

public class WildcardGrep : BaseWordGrep
{
    public override IEnumerable<string> Grep(string? searchString, IEnumerable<string> wordList,
        bool excludePhrase)
    {
        if (wordList == null)
        {
            throw new ArgumentNullException("wordList");
        }

        if (searchString.IsNullOrEmpty()) yield break;

        // A search containing a space turns phrase exclusion off, so phrase patterns can still
        // match.
        var noPhrase = excludePhrase && !searchString.Contains(" ");

        foreach (var word in wordList)
        {
            if (noPhrase)
            {
                if (word.Contains(" "))
                    continue;
            }

            if (!word.IsLike(searchString)) continue;

            yield return word;
        }
    }
}
