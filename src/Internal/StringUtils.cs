namespace IxvoNo.Internal;

public static class StringUtils
{
    /// <summary>
    /// Splits streamed text at its last newline: returns the complete lines before it and leaves
    /// the unfinished rest in leftover ("a\nb\nc" gives "a\nb", leftover "c").
    /// </summary>
    public static string ReadLines(string s, out string leftover)
    {
        var index = s.LastIndexOf('\n');
        if (index < 0)
        {
            leftover = s;
            return string.Empty;
        }

        leftover = s[(index + 1)..];
        return s[..index];
    }
}
