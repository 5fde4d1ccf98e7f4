/*
 * Returns the words whose primary short metaphone key equals that of the search string. The search
 * key is computed once into MphoneCompare, then SoundsLike recomputes Mphone for each candidate
 * and compares the keys. Both encoders are static, so all instances share them.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.Extensions;
using System.Text.RegularExpressions;

namespace IxvoNo.WordGrep;

public class SoundLikeGrep : BaseWordGrep
{
    private static readonly Metaphone.ShortDoubleMetaphone Mphone = new();
    private static readonly Metaphone.ShortDoubleMetaphone MphoneCompare = new();
    private readonly ILogger _logger;

    public SoundLikeGrep(ILogger<SoundLikeGrep> logger)
    {
        _logger = logger;
    }
    
    public override IEnumerable<string> Grep(string? searchString, IEnumerable<string> wordList,
        bool excludePhrase)
    {
        if (wordList == null)
        {
            throw new ArgumentNullException($"wordList");
        }

        if (searchString.IsNullOrEmpty()) yield break;

        try
        {
            // Non-letters are stripped so only a to z reach the encoder, and a failure here is
            // logged instead of thrown.
            var wordToEvaluate = Regex.Replace(searchString, "[^a-zA-Z]", "");
            MphoneCompare.computeKeys(wordToEvaluate);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error in Grep");
        }

        // Phrase exclusion is turned off when the search itself contains a space, so multi-word
        // searches can match multi-word entries.
        var noPhrase = excludePhrase && !searchString.Contains(" ");

        foreach (var word in wordList)
        {
            if (noPhrase)
            {
                if (word.Contains(" "))
                    continue;
            }

            if (!SoundsLike(word)) continue;

            yield return word;
        }
    }

    /// <summary>
    /// Any exception while keying a word counts as no match for that word.
    /// </summary>
    private bool SoundsLike(string word)
    {
        try
        {
            Mphone.computeKeys(word);

            if (MphoneCompare.PrimaryShortKey == Mphone.PrimaryShortKey)
            {
                return true;
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error in SoundsLike");
        }

        return false;
    }
}
