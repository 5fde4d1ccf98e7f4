/*
 * Splits text into sentences, each with its character offset and length. A buffer mirrors the text
 * read since the last split. Full- and half-width stops, exclamation and question marks,
 * semicolons and line breaks end a segment, and the segment keeps its terminator. A '.' does not
 * end a segment when it follows a listed abbreviation or a lone capital. Whitespace-only segments
 * are dropped, so in "a\r\n" the "\r" closes "a\r" and the lone "\n" is skipped.
 */
using System.Collections.Concurrent;
using System.Text;

namespace IxvoNo.Text;

public class SentenceLocation
{
    public SentenceLocation(int pos, int len)
    {
        Pos = pos;
        Len = len;
    }

    public int Pos { get; }
    public int Len { get; }
}

public class SentenceParser : ISentenceParser
{
    private static readonly HashSet<string> Abbreviations = new(StringComparer.Ordinal)
    {
        "Mr", "Mrs", "Ms", "Dr", "St", "Jr", "Sr", "Prof", "Gen", "Gov",
        "Rep", "Sen", "Vol", "No", "vs", "etc", "al", "approx", "dept", "est"
    };

    public IEnumerable<SentenceTextLocation> Parse(
        LangText langText,
        CancellationToken ct)
    {
        string text = langText.Text;
        if (string.IsNullOrEmpty(text))
        {
            yield break;
        }

        var sb = new StringBuilder();
        int startPos = 0;

        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            sb.Append(c);

            // Sentence terminators and line breaks - split here
            if (c is '。' or '！' or '；' or '？' or '.' or '!' or ';' or '?' or '\n' or '\r')
            {
                // Check if it's a regular '.' that's part of an abbreviation
                if (c == '.')
                {
                    // The abbreviation test does not apply to the text's last character, so a
                    // final dot always closes the segment. Elsewhere, an abbreviation dot stays
                    // inside the running sentence.
                    if (IsAbbreviationDot(sb) && i < text.Length - 1)
                    {
                        continue;
                    }
                }

                int len = i - startPos + 1;
                string sentence = text.Substring(startPos, len);
                if (sentence.Trim().Length > 0)
                {
                    yield return new SentenceTextLocation(sentence, new SentenceLocation(startPos, len));
                }

                sb.Clear();
                startPos = i + 1;
            }
            // Last character, flush remaining
            else if (i == text.Length - 1)
            {
                // This branch runs only when the last character is not a terminator, so trailing
                // text without punctuation still becomes a sentence.
                int len = i - startPos + 1;
                string sentence = text.Substring(startPos, len);
                if (sentence.Trim().Length > 0)
                {
                    yield return new SentenceTextLocation(sentence, new SentenceLocation(startPos, len));
                }
            }
        }
    }

    /// <summary>
    /// Looks at the buffer, which ends in the dot. In "U.S." neither dot splits. At the first dot
    /// the buffer is "U." and 'U' has nothing before it. At the second dot it is "U.S." and 'S'
    /// follows '.', which is not a letter. Otherwise the letters before the dot must match the list
    /// exactly, case included, so "Dr." holds but "dr." splits.
    /// </summary>
    private static bool IsAbbreviationDot(StringBuilder sb)
    {
        int len = sb.Length;
        if (len < 2)
        {
            return false;
        }

        // Check for single uppercase letter (U. S. A.)
        if (char.IsUpper(sb[len - 2]))
        {
            // Single letter abbreviation: the letter is preceded by nothing or a non-letter
            if (len < 3 || !char.IsLetter(sb[len - 3]))
            {
                return true;
            }
        }

        // Check against known abbreviation list - extract the trailing token before the dot
        if (len >= 3)
        {
            string word = GetLastWord(sb, len - 1);
            if (word != null && Abbreviations.Contains(word))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Walks left from just before the dot over letters only and returns them. Returns null when no
    /// letter precedes the dot, as in "3.".
    /// </summary>
    private static string GetLastWord(StringBuilder sb, int endIdx)
    {
        int startIdx = endIdx - 1;
        while (startIdx >= 0 && char.IsLetter(sb[startIdx]))
        {
            startIdx--;
        }

        startIdx++;
        if (startIdx >= endIdx)
        {
            return null;
        }

        var wordChars = new char[endIdx - startIdx];
        for (int i = startIdx; i < endIdx; i++)
        {
            wordChars[i - startIdx] = sb[i];
        }

        return new string(wordChars);
    }
}
