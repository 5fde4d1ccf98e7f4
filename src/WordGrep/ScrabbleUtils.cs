/*
 * Holds the letter-count test used by the scrabble grep and a per-letter point tally for a word.
 */
namespace IxvoNo.WordGrep;

public static class ScrabbleUtils
{
    /// <summary>
    /// Check if given word is formed from the characters given by the scrabble pattern.
    /// For instance, 'success' cannot be formed from 'abcgel' because there isn't an 's' in 'abcgel'
    /// However, 'abcgel' _can_ be formed from 'success'
    /// </summary>
    /// <param name="isAnagram">True to match string lengths exactly</param>
    internal static bool CheckScrabble(string wordToCheck, string pattern, bool isAnagram)
    {
        // Two empty strings count as a match, but one empty string against a non-empty one never
        // does.
        if (string.IsNullOrEmpty(wordToCheck) && string.IsNullOrEmpty(pattern))
        {
            return true;
        }
        if (string.IsNullOrEmpty(wordToCheck))
        {
            return false;
        }
        if (string.IsNullOrEmpty(pattern)) 
        {
            return false;
        }

        if (isAnagram)
        {
            if (wordToCheck.Length != pattern.Length)
            {
                return false;
            }
        }
        
        wordToCheck = wordToCheck.ToLower();
        pattern = pattern.ToLower();
        
        var wordArray = wordToCheck.ToCharArray();
        var patternArray = pattern.ToCharArray();
        
        // charList records the pattern characters already handled, so each distinct character is
        // counted only once even when it repeats in the pattern.
        var charList = new List<char>();

        foreach(var charInPattern in patternArray)
        {
            if (charList.IndexOf(charInPattern) < 0)
            {
                charList.Add(charInPattern);

                // A missing character fails at once only in anagram mode. Otherwise the count
                // check below decides, and a count of zero always passes it.
                if (!wordArray.Contains(charInPattern))
                {
                    if (isAnagram)
                    {
                        return false;
                    }
                }
                // pct and wct count the current character in the pattern and in the word. The word
                // may not use it more often than the pattern has it, and in anagram mode the two
                // counts must be equal.
                var pct = patternArray.Count(ch => ch == charInPattern);
                var wct = wordArray.Count(ch => ch == charInPattern);
                if (wct > pct)
                {
                    return false;
                }
                if (wct != pct)
                {
                    if (isAnagram)
                    {
                        return false;
                    }
                }
            }
        }
        // Word characters absent from the pattern are never examined, so in normal mode 'zebra'
        // against 'be' returns true, and callers must rule such words out beforehand. In anagram
        // mode, equal lengths together with equal counts leave no room for other characters.
        return true;   
    }
    
    /// <summary>
    /// Adds fixed points for each letter after lowercasing, and characters outside a to z add
    /// nothing. For example, 'Quiz' scores 10 + 1 + 1 + 10 = 22.
    /// </summary>
    public static int CalcScrabbleScore(string word)
    {
        var score = 0;
        var wordToCheck = word.ToLower();
        for(var idx = 0; idx < wordToCheck.Length; idx++)
        {
            switch (wordToCheck[idx])
            {
                case 'a':
                case 'e':
                case 'i':
                case 'l':
                case 'n':
                case 'o':
                case 'r':
                case 's':
                case 't':
                case 'u':
                    score += 1;
                    break;
                
                case 'd':
                case 'g':
                    score += 2;
                    break;
                
                case 'b':
                case 'c':
                case 'm':
                case 'p':
                    score += 3;
                    break;
                
                case 'f':
                case 'h':
                case 'v':
                case 'w':
                case 'y':
                    score += 4;
                    break;
                
                case 'k':
                    score += 5;
                    break;
                
                case 'j':
                case 'x':
                    score += 8;
                    break;
                
                case 'q':
                case 'z':
                    score += 10;
                    break;
            }
        }
        return score;
    }
}
