using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace IxvoNo.Internal.Extensions;

/// <summary>
/// Text helpers used across the toolkit; most methods return empty or null for null input rather
/// than throwing, except those that call Check.NotNull.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// null や empty なら true。
    /// System.String#IsNullOrEmpty と同じ
    /// </summary>
    public static bool IsNullOrEmpty([NotNullWhen(false)] this string? str) => String.IsNullOrEmpty(str);

    /// <summary>
    /// null か empty か空白なら true。
    /// System.String#IsNullOrWhiteSpace と同じ
    /// </summary>
    public static bool IsNullOrWhiteSpace(this string? str) => String.IsNullOrWhiteSpace(str);

    /// <summary>
    /// 大小文字を無視して、文字列の先頭部分が指定されたものと合致するかどうか
    /// </summary>
    public static bool StartsWithNoCase(this string? str, string other)
    {
        if (str == null) return false;
        return str.StartsWith(other, StringComparison.InvariantCultureIgnoreCase);
    }

    public static bool EndsWithNoCase(this string? str, string other)
    {
        if (str == null) return false;
        return str.EndsWith(other, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// When str is null the result is true only if other is also null.
    /// </summary>
    public static bool EqualsNoCase(this string? str, string? other) => str?.Equals(other, StringComparison.InvariantCultureIgnoreCase) ?? str == other;

    public static bool EqualsOrdinalIgnoreCase(this string? str, string? other) => str?.Equals(other, StringComparison.OrdinalIgnoreCase) ?? str == other;

    /// <summary>
    /// Counts leading characters until the first letter or digit, or a character listed in exclude;
    /// a string made only of such characters becomes empty.
    /// </summary>
    public static string? TrimStartNonWordChars(this string? str, bool includeWhiteSpace = false, params char[] exclude)
    {
        if (String.IsNullOrEmpty(str)) return str;

        var nonWordCount = 0;
        foreach (var character in str)
        {
            // With includeWhiteSpace false the middle clause is always true, so whitespace is
            // trimmed like any other non-word character.
            if ((Char.IsLetter(character) || Char.IsNumber(character) || Char.IsDigit(character)) &&
                (!includeWhiteSpace || !Char.IsWhiteSpace(character)) ||
                exclude.Contains(character))
            {
                break;
            }
            nonWordCount++;
        }

        if (nonWordCount == 0) return str;
        if (nonWordCount == str.Length) return String.Empty;
        return str.Substring(nonWordCount, (str.Length - nonWordCount));
    }

    /// <summary>
    /// Mirror of TrimStartNonWordChars working from the end; e.g. "abc!!" gives "abc".
    /// </summary>
    public static string? TrimEndNonWordChars(this string? str, bool includeWhiteSpace = false, params char[] exclude)
    {
        if (String.IsNullOrEmpty(str)) return str;

        var nonWordCount = 0;
        for (var i = str.Length - 1; i >= 0; i--)
        {
            var character = str[i];
            if ((Char.IsLetter(character) || Char.IsNumber(character) || Char.IsDigit(character)) &&
                (!includeWhiteSpace || !Char.IsWhiteSpace(character)) ||
                exclude.Contains(character))
            {
                break;
            }
            nonWordCount++;
        }

        if (nonWordCount == 0) return str;
        if (nonWordCount == str.Length) return String.Empty;
        return str.Substring(0, (str.Length - nonWordCount));
    }

    /// <summary>
    /// Trims the start first and then the end; a null or empty result from the first step passes
    /// straight through.
    /// </summary>
    public static string? TrimNonWordChars(this string? str, bool includeWhiteSpace = false, params char[] exclude)
    {
        return TrimEndNonWordChars(TrimStartNonWordChars(str, includeWhiteSpace, exclude), includeWhiteSpace, exclude);
    }

    /// <summary>
    /// Lines split on CRLF, LF or CR; a trailing line break does not count as an extra empty line,
    /// so "a\n" has only line 0.
    /// </summary>
    public static string? GetLine(this string? str, int lineNumber)
    {
        if (str == null) return null;

        // "\r\n" is listed before "\n" and "\r" so that a CRLF pair splits once instead of leaving
        // an empty line between.
        string[] lines = str.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
        var lineLength = lines.Length;
        // Only one trailing empty entry is dropped; "a\n\n" still counts as two lines.
        if (lineLength > 0 && lines[lineLength - 1] == String.Empty) lineLength--;
        if (lineNumber < 0 || lineNumber >= lineLength) return null;

        return lines[lineNumber];
    }

    /// <summary>
    /// Same counting as GetLine: "a\nb\n" gives 2, "" gives 0.
    /// </summary>
    public static int LineCount(this string? str)
    {
        if (str == null) return 0;

        string[] lines = str.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
        var lineLength = lines.Length;
        if (lineLength > 0 && lines[lineLength - 1] == String.Empty) lineLength--;

        return lineLength;
    }

    /// <summary>
    /// 正規表現を用いた文字列置き換えを行う。
    /// </summary>
    /// <param name="str">置き換え対象とする文字列</param>
    /// <param name="pattern">正規表現</param>
    /// <param name="replacement">置き換え後の文字列</param>
    /// <param name="options">正規表現のオプション</param>
    /// <returns>置き換え結果</returns>
    /// <see cref="Regex.Replace(string,string,string,RegexOptions)"/>
    public static string RegexReplace(this string? str, string pattern, string replacement, RegexOptions options = RegexOptions.None)
    {
        Check.NotNull(str);
        Check.NotNull(pattern);
        Check.NotNull(replacement);

        var re = new Regex(pattern, options);
        return re.Replace(str, replacement);
    }

    /// <summary>
    /// URL デコードを行う
    /// </summary>
    /// <param name="str">URL デコード対象文字列</param>
    /// <returns>URL デコードした結果</returns>
    public static string UrlDecode(this string? str)
    {
        Check.NotNull(str);

        // The '+' replacement runs before unescaping, so an encoded "%2B" stays a literal '+'.
        return Uri.UnescapeDataString(str.Replace('+', ' '));
    }

    /// <summary>
    /// URL エンコードを行う
    /// </summary>
    /// <param name="str">URL エンコード対象文字列</param>
    /// <returns>URL エンコードした結果</returns>
    public static string UrlEncode(this string? str)
    {
        Check.NotNull(str);

        return Uri.EscapeDataString(str);
    }

    /// <summary>
    /// HTML タグが入っているかどうか
    /// </summary>
    /// <param name="str">対象文字列</param>
    /// <returns>HTML タグが入っていれば true</returns>
    public static bool IsHtmlString(this string? str)
    {
        if (str == null) return false;

        var trimmedText = str.Trim();
        if (trimmedText.Length == 0) return false;

        // <!--html--> で始まる場合は HTML
        if (IsSimpleHtml(str)) return true;

        // 文字列全体が <> で囲まれていれば HTML とみなす
        if (trimmedText.StartsWith("<") && trimmedText.EndsWith(">")) return true;

        // 先頭行の最後に<br>, <br/>, <br />, <BR>, <BR/>, <BR /> があればHTMLとみなす
        var firstLine = trimmedText.GetLine(0) ?? String.Empty;
        // This match is case sensitive, so mixed-case forms such as "<Br>" are not caught here.
        if (firstLine.EndsWith("<br>") || firstLine.EndsWith("<br/>") || firstLine.EndsWith("<br />") ||
            firstLine.EndsWith("<BR>") || firstLine.EndsWith("<BR/>") || firstLine.EndsWith("<BR />")) return true;

        // 文字列中に<br/>があればHTMLとみなす
        if (str.IndexOf("<br/>", StringComparison.InvariantCultureIgnoreCase) >= 0) return true;
        // A bare "<br>" in the middle of the text does not count; only the self-closing forms do.
        if (str.IndexOf("<br />", StringComparison.InvariantCultureIgnoreCase) >= 0) return true;

        if (HasWikiMark(str)) return true;

        return false;
    }

    /// <summary>
    /// Simple HTML タグが入っているかどうか
    /// </summary>
    /// <param name="str">対象文字列</param>
    /// <returns>Simple HTML タグが入っていれば true</returns>
    public static bool IsSimpleHtml(this string? str)
    {
        if (str == null) return false;

        var trimmedText = str.Trim();
        if (trimmedText.Length == 0) return false;

        return trimmedText.StartsWith("<!--html-->");
    }

    /// <summary>
    /// Wiki マークが入っているかどうか
    /// </summary>
    /// <param name="str">対象文字列</param>
    /// <returns>Wiki マークが入っていれば true</returns>
    public static bool HasWikiMark(this string? str)
    {
        if (str == null) return false;

        var trimmedText = str.Trim();
        if (trimmedText.Length == 0) return false;

        if (trimmedText.StartsWith("<!--wiki-->")) return true;

        // Matches wiki embeds such as "[[image foo.png]]"; the lazy ".*?" stops at the first "]]"
        // on that line.
        const string wikitPattern = @"\[\[\s*(image|audio|video).*?\]\]";
        var options = RegexOptions.IgnoreCase | RegexOptions.Multiline;
        var matchResult = Regex.Match(str, wikitPattern, options);
        return matchResult.Success;
    }

    /// <summary>
    /// 文字列を HTML 形式に変換する。
    /// 特殊文字をエスケープし、改行で段落を区切る。
    /// </summary>
    /// <param name="str">変換する文字列</param>
    /// <returns></returns>
    public static string ToHtml(this string? str, string cssClass = "")
    {
        if (str == null) return String.Empty;
        if (str.Length == 0) return String.Empty;

        // "&" has to be replaced first, or the "&lt;" and the other entities added after it would
        // be escaped a second time.
        var result = str
            .Replace("&", "&amp;")
            .Replace("<", "&lt;")
            .Replace(">", "&gt;")
            .Replace("\"", "&quot;")
            .Replace("\n", "</p>\n<p>");

        if (String.IsNullOrEmpty(cssClass)) return "<p>" + result + "</p>";
        // cssClass is inserted without escaping, so it has to be a plain class name.
        return $"<div class='{cssClass}'><p>{result}</p></div>";
    }

    /// <summary>
    /// HTML エンティティのデコードを行う。
    /// </summary>
    /// <param name="str">HTML エンティティを含む文字列</param>
    /// <returns>HTML エンティティをデコードした結果</returns>
    public static string DecodeHtmlEntity(this string? str)
    {
        var result = Check.NotNull(str);

        // Text that is only whitespace is returned as is, so a non-breaking space there is not
        // turned into a normal space.
        if (String.IsNullOrWhiteSpace(str)) return str;

        result = Regex.Replace(result, "\u00A0", " ", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&quot;", "\"", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&bull;", " * ", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&lsaquo;", "<", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&rsaquo;", ">", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&trade;", "(tm)", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&frasl;", "/", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&lt;", "<", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&gt;", ">", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&copy;", "(c)", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "&reg;", "(r)", RegexOptions.IgnoreCase);
        // Drops any named or numeric entity that is still left, of 2 to 6 characters, e.g.
        // "&nbsp;" or "&#160;".
        result = Regex.Replace(result, "&(?!amp;)([a-z0-9#]{2,6});", String.Empty, RegexOptions.IgnoreCase);
        // "&amp;" is decoded last so the result is not read again as an entity; "&amp;lt;" ends up
        // as "&lt;".
        result = Regex.Replace(result, "&amp;", "&", RegexOptions.IgnoreCase);

        return result;
    }

    /// <summary>
    /// JavaScript のコードをタグを含めて削除する。
    /// </summary>
    /// <remarks>
    /// <para>script タグを文字列リテラルで使用している場合には使用できない点に留意すること。</para>
    /// </remarks>
    /// <param name="str">取り除く対象の文字列</param>
    /// <returns>script コードが取り除かれた文字列</returns>
    [return: NotNullIfNotNull("str")]
    public static string? StripScript(this string str)
    {
        // Tags are first normalised to "<script>" and "</script>" so the last pattern can match
        // them; "." does not cross line breaks, so a block that spans lines stays.
        if (IsNullOrEmpty(str)) return str;

        return(Regex.Replace(Regex.Replace(Regex.Replace(str,
            "<( )*script([^>])*>", "<script>", RegexOptions.IgnoreCase),
            "(<( )*(/)( )*script( )*>)", "</script>", RegexOptions.IgnoreCase),
            "(<script>).*(</script>)", String.Empty, RegexOptions.IgnoreCase));
    }

    /// <summary>
    /// HTML からタグを取り除いたものを返す。
    /// 独自変換をしている点に留意すること。
    /// </summary>
    /// <param name="str">取り除く対象の文字列</param>
    /// <param name="keepLineBreak">改行を保持する場合は true (省略可。既定値は true)</param>
    /// <returns>HTML タグが取り除かれた文字列</returns>
    public static string StripHtml(this string? str, bool keepLineBreak = true)
    {
        if (str == null) return String.Empty;
        if (str.Length == 0) return String.Empty;

        // クエリ&置き換え
        var result = str;

        // 元テキストに改行が入っている場合は、改行をスペースにしておく
        if (keepLineBreak == false)
        {
            result = result.Replace("\r\n", " ");
            result = result.Replace("\r", " ");
            result = result.Replace("\n", " ");
        }

        // Runs of spaces become one space before tags are matched, so the "( )*" parts of the
        // patterns that follow only ever see a single space.
        result = Regex.Replace(result, "( )+", " ");

        result = Regex.Replace(result, "<( )*head([^>])*>", "<head>", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "(<( )*(/)( )*head( )*>)", "</head>", RegexOptions.IgnoreCase);
        // The head, script and style blocks are cut out before the generic tag strip, so their
        // contents do not end up as text; a block that spans lines survives unless keepLineBreak
        // is false.
        result = Regex.Replace(result, "(<head>).*(</head>)", String.Empty, RegexOptions.IgnoreCase);

        result = Regex.Replace(result, "<( )*script([^>])*>", "<script>", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "(<( )*(/)( )*script( )*>)", "</script>", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "(<script>).*(</script>)", String.Empty, RegexOptions.IgnoreCase);

        result = Regex.Replace(result, "<( )*style([^>])*>", "<style>", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "(<( )*(/)( )*style( )*>)", "</style>", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "(<style>).*(</style>)", String.Empty, RegexOptions.IgnoreCase);

        // Structural tags become tabs or line breaks before all other tags are removed, so the
        // table and paragraph layout survives as whitespace.
        result = Regex.Replace(result, "<( )*td([^>])*>", "\t", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "<( )*br( )*\\/*( )*>", "\n", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "<( )*li( )*>", "\n", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "<( )*div([^>])*>", "\n\n", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "<( )*tr([^>])*>", "\n\n", RegexOptions.IgnoreCase);
        result = Regex.Replace(result, "<( )*p([^>])*>", "\n\n", RegexOptions.IgnoreCase);

        // Any tag still left is removed here, including closing tags such as "</p>".
        result = Regex.Replace(result, "<[^>]*>", String.Empty, RegexOptions.IgnoreCase);

        // Entities are decoded only after tags are stripped, so "&lt;b&gt;" ends up as literal
        // "<b>" text and not as a removed tag.
        result = DecodeHtmlEntity(result);

        // "\r" は不要
        result = result.Replace("\r", "\n");

        // しまりのない場合の対処
        result = Regex.Replace(result, "(\n)( )+(\n)", "\n\n", RegexOptions.None);
        // These passes take away spaces left between tabs and line breaks by tags that were
        // removed.
        result = Regex.Replace(result, "(\t)( )+(\t)", "\t\t", RegexOptions.None);
        result = Regex.Replace(result, "(\t)( )+(\n)", "\t\n", RegexOptions.None);
        result = Regex.Replace(result, "(\n)( )+(\t)", "\n\t", RegexOptions.None);
        result = Regex.Replace(result, "(\n)(\t)+(\n)", "\n\n", RegexOptions.None);
        result = Regex.Replace(result, "(\n)(\t)+", "\n\t", RegexOptions.None);

        // 空白行が複数ある場合は、空白行をつめる
        result = Regex.Replace(result, "\n\n\n+", "\n\n", RegexOptions.None);
        // Runs of five or more tabs are cut down to four.
        result = Regex.Replace(result, "\t\t\t\t\t+", "\t\t\t\t", RegexOptions.None);

        return result;
    }

    /// <summary>
    /// 文字列を指定した長さに切り詰める。<br /> 
    /// 文字列以下の長さの時は切り詰めない<br /> 
    /// null が指定された場合は String.Empty を返す。
    /// </summary>
    /// <param name="str">対象とする文字列</param>
    /// <param name="maxLength">切り詰める長さ</param>
    /// <returns></returns>
    public static string Truncate(this string? str, int maxLength)
    {
        if (str == null) return String.Empty;
        if (str.Length == 0) return String.Empty;

        // A string exactly maxLength long also gets " ..." added, so the result can be up to 4
        // characters longer than maxLength.
        if (str.Length >= maxLength)
        {
            return str.Substring(0, maxLength) + " ...";
        }
        else
        {
            return str;
        }
    }

    public static bool IsNonEmpty(this string? str)
    {
        if (str == null) return false;

        return !String.IsNullOrWhiteSpace(str);
    }

    /// <summary>
    /// Accepts either a 24-character hex id or a GUID string.
    /// </summary>
    public static bool IsValidId([NotNullWhen(true)] this string? str)
    {
        if (str == null) return false;
        if (String.IsNullOrWhiteSpace(str)) return false;

        return
            IsValidMongoId(str) ||
            IsValidGuid(str);
    }

    public static bool IsValidMongoId([NotNullWhen(true)] this string? mongoIdStr)
    {
        if (mongoIdStr == null) return false;
        if (String.IsNullOrWhiteSpace(mongoIdStr)) return false;
        if (mongoIdStr.Length != 24) return false;

        // Lowercased so that only the 'a' to 'f' range needs checking.
        var mongoId = mongoIdStr.ToLower();
        foreach (var ch in mongoId)
        {
            if (ch is < '0' or > '9')
            {
                if (ch is < 'a' or > 'f')
                {
                    return false;
                }
            }
        }

        return true;
    }

    public static bool IsValidGuid([NotNullWhen(true)] this string? guidStr)
    {
        if (guidStr == null) return false;
        if (String.IsNullOrWhiteSpace(guidStr)) return false;
        // 32 is the plain-digit form and 36 the hyphenated form; braced forms are rejected by this
        // length check.
        if (guidStr.Length != 32 && guidStr.Length != 36) return false;

        return Guid.TryParse(guidStr, out var _);
    }

    #region Snake と Camel Case 変換

    #region ToCamelCase
    /// <summary>
    /// 文字列を 1 文字目を小文字にした文字列に変換する。<br />
    /// .NET 標準の CamelCase は2文字続けて大文字になった場合に1文字目以外も小文字になるので、そういう仕様とは異なる変換結果となる点に留意のこと。<br />
    /// ".NET casing standard CamelCash" becomes lower case if two characters continue, so please note that the conversion result will be different from that specification.
    /// </summary>
    /// <param name="str">変換対象の文字列 String to be converted</param>
    /// <returns>変換後の文字列 String after change</returns>
    public static string ToCamelCase(this string str)
    {
        // Strings that do not start with an uppercase letter come back unchanged; e.g. "URLValue"
        // becomes "urlValue" and "FOO bar" becomes "foo bar".
        if (string.IsNullOrEmpty(str) || !char.IsUpper(str[0])) return str;

        char[] chars = str.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // A single leading capital is the only one lowered: "Foo" gives "foo".
            if (i == 1 && !char.IsUpper(chars[i])) break;
            var hasNext = (i + 1 < chars.Length);
            if (i > 0 && hasNext && !char.IsUpper(chars[i + 1]))
            {
                // if the next character is a space, which is not considered uppercase 
                // (otherwise we wouldn't be here...)
                // we want to ensure that the following:
                // 'FOO bar' is rewritten as 'foo bar', and not as 'foO bar'
                // The code was written in such a way that the first word in uppercase
                // ends when if finds an uppercase letter followed by a lowercase letter.
                // now a ' ' (space, (char)32) is considered not upper
                // but in that case we still want our current character to become lowercase
                if (char.IsSeparator(chars[i + 1]))
                    chars[i] = char.ToLowerInvariant(chars[i]);

                break;
            }

            chars[i] = char.ToLowerInvariant(chars[i]);
        }

        return new string(chars);
    }
    #endregion

    #region ToSnakeCase
    /// <summary>
    /// Snake Case 表記に変換します。
    /// </summary>
    /// <param name="str">変換対象の文字列</param>
    /// <returns>変換後の文字列</returns>
    public static string ToSnakeCase(this string str)
    {
        if (String.IsNullOrEmpty(str)) return str;

        var sb = new StringBuilder();

        var state = SnakeCaseState.Start;
        for (var i = 0; i < str.Length; i++)
        {
            if (str[i] == ' ')
            {
                // Leading spaces are dropped; any other space only marks that a "_" is owed before
                // the next letter.
                if (state != SnakeCaseState.Start) state = SnakeCaseState.NewWord;
            }
            else if (char.IsUpper(str[i]))
            {
                switch (state)
                {
                    case SnakeCaseState.Upper:
                        var hasNext = (i + 1 < str.Length);
                        if (i > 0 && hasNext)
                        {
                            var nextChar = str[i + 1];
                            // Inside a run of capitals, a "_" goes in before the last one when
                            // lowercase follows: the "P" in "HTMLParser".
                            if (!char.IsUpper(nextChar) && nextChar != '_')
                            {
                                sb.Append('_');
                            }
                        }
                        break;
                    case SnakeCaseState.Lower:
                    case SnakeCaseState.NewWord:
                        sb.Append('_');
                        break;
                }

                var c = char.ToLowerInvariant(str[i]);
                sb.Append(c);

                state = SnakeCaseState.Upper;
            }
            else if (str[i] == '_')
            {
                sb.Append('_');
                // After an explicit "_" the state resets, so an uppercase letter that follows does
                // not add a second "_".
                state = SnakeCaseState.Start;
            }
            else
            {
                if (state == SnakeCaseState.NewWord) sb.Append('_');

                sb.Append(str[i]);
                state = SnakeCaseState.Lower;
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// State of the previous character, used to decide when to put a "_" in.
    /// </summary>
    private enum SnakeCaseState
    {
        Start,
        Lower,
        Upper,
        NewWord
    }
    #endregion
    #endregion

    #region ToCap, ToLower
    /// <summary>
    /// 文字列をキャピタルにする
    /// </summary>
    public static string ToCapInvariant(this string? str)
    {
        if (str == null) return String.Empty;
        if (String.IsNullOrWhiteSpace(str)) return str;
        if (str.Length == 1) return str.ToUpperInvariant();

        // All but the first letter are lowered: "hELLO" gives "Hello".
        return str.Substring(0, 1).ToUpperInvariant() + str.Substring(1, (str.Length - 1)).ToLowerInvariant();
    }

    /// <summary>
    /// 文字列の先頭だけ小文字に変換する
    /// </summary>
    public static string ToLowerFirstLetterInvariant(this string? str)
    {
        if (str == null) return String.Empty;
        if (String.IsNullOrWhiteSpace(str)) return str;
        if (str.Length == 1) return str.ToLowerInvariant();

        return str.Substring(0, 1).ToLowerInvariant() + str.Substring(1, (str.Length - 1));
    }

    /// <summary>
    /// 文字列の先頭だけ大文字に変換する
    /// </summary>
    public static string ToUpperFirstLetterInvariant(this string? str)
    {
        if (str == null) return String.Empty;
        if (String.IsNullOrWhiteSpace(str)) return str;
        if (str.Length == 1) return str.ToUpperInvariant();

        return str.Substring(0, 1).ToUpperInvariant() + str.Substring(1, (str.Length - 1));
    }
    #endregion

    /// <summary>
    /// , で分割された整数値が並べられた文字列を、整数値のシーケンスに変換する。
    /// </summary>
    /// <param name="str">変換対象の文字列</param>
    /// <param name="handleInvalidItemAction">変換できなかった項目に対して実行する Action (省略可)</param>
    /// <returns>分割された整数値</returns>
    public static IReadOnlyList<int> ParseIntList(this string? str, Action<string>? handleInvalidItemAction = null)
    {
        var result = new List<int>();
        if (String.IsNullOrEmpty(str)) return result;

        // Surrounding brackets are allowed, so "[1, 2,x]" gives 1 and 2 and passes "x" to the
        // handler; TryParse accepts the padding spaces.
        var items = str.Trim(new char[] { '[', ']' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var item in items)
        {
            if (Int32.TryParse(item, out var id))
            {
                result.Add(id);
            }
            else
            {
                handleInvalidItemAction?.Invoke(item);
            }
        }

        return result;
    }

    /// <summary>
    /// 文字列シーケンス中の項目を separator で結合する。<br />
    /// null は空文字列に変換する。<br />
    /// IListExtensions.Join(this IEnumerable&lt;string&gt; str, string separator) と同じだが、こちらはエクステンションメソッドになっている。
    /// </summary>
    /// <param name="str">結合する文字列のシーケンス</param>
    /// <param name="separator">区切り文字列</param>
    /// <param name="quoteWith">quote で囲う場合は true。</param>
    /// <returns></returns>
    public static string Join(this IEnumerable<string?>? str, string separator, string? quoteWith = null)
    {
        if (str == null) return String.Empty;
        Check.NotNull(separator);

        var result = String.Empty;

        var i = 0;
        foreach (var v in str)
        {
            if (i > 0) result += separator;
            // A null item adds nothing between its separators; quoteWith, if set, goes on both
            // sides of every item.
            result += String.IsNullOrEmpty(quoteWith) ? v : quoteWith + v + quoteWith;
            i++;
        }

        return result;
    }

    /// <summary>
    /// 文字列を指定した符号で分割して、分割した結果をトリムする
    /// </summary>
    /// <param name="str">分割対象の文字列</param>
    /// <param name="separator">分割に使う符号</param>
    /// <returns>分割した結果。<br />str が null か空文字列なら要素なしの配列を返す。</returns>
    public static IReadOnlyList<string> SplitAndTrim(this string? str, params string[] separator)
    {
        var result = new List<string>();
        if (str == null) return result;
        if (str.Length == 0) return result;
        Check.NotNull(separator);

        // Empty parts are dropped before trimming, so parts made only of whitespace stay as empty
        // strings.
        var collection = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
        result.AddRange(collection.Select(s => s.Trim()));

        return result;
    }

    /// <summary>
    /// 文字列を指定した符号で分割して、分割した結果をトリムする
    /// </summary>
    /// <param name="str">分割対象の文字列</param>
    /// <param name="separator">分割に使う符号</param>
    /// <returns>分割した結果。<br />str が null か空文字列なら要素なしの配列を返す。</returns>
    public static IReadOnlyList<string> SplitAndTrim(this string? str, params char[] separator)
    {
        var result = new List<string>();
        if (str == null) return result;
        if (str.Length == 0) return result;
        Check.NotNull(separator);

        var collection = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
        result.AddRange(collection.Select(s => s.Trim()));

        return result;
    }

    /// <summary>
    /// プレーンテキストをパラグラフ、ラインブレイクを含む HTML に変換する。
    /// </summary>
    /// <param name="plainText">変換対象のプレーンテキスト</param>
    /// <returns>HTML タグで囲まれたプレーンテキスト。<br />改行は &lt;br /&gt;、段落は &lt;p&gt; で囲まれる</returns>
    public static string ToHtmlParagraphs(this string plainText)
    {
        if (String.IsNullOrWhiteSpace(plainText)) return string.Empty;

        string encodedText = HttpUtility.HtmlEncode(plainText);

        // CR is dropped so a CRLF gives a single paragraph break; U+2028 (line separator) becomes
        // a line break inside the paragraph.
        string unixEncodedPlainText = encodedText.Replace("\r", String.Empty).Replace("\n", "</p><p>").Replace("\u2028", "<br/>");

        return "<p>" + unixEncodedPlainText + "</p>";
    }

    /// <summary>
    /// 改行コードを \n に変換する
    /// </summary>
    /// <param name="text">変換元の文字列</param>
    /// <returns>変換後の文字列</returns>
    /// <ul>
    /// <li>\r\n -> \n</li>
    /// <li>\n\r -> \n</li>
    /// <li>\r -> \n</li>
    /// </ul>
    public static string? ToUnixEnding(this string? text)
    {
        // "\r\n" is replaced first so that the pair does not turn into two line breaks.
        return text?.Replace("\r\n", "\n").Replace("\n\r", "\n").Replace('\r', '\n');
    }

    public static string RemoveStart(this string s, string start)
    {
        // The comparison is culture-sensitive, which differs from the ordinal Remove by length.
        if (!s.StartsWith(start)) // checking if string starts with start
            return s;

        return s.Remove(0, start.Length); //removing start and returning
    }

    /// <summary>
    /// Case-insensitive wildcard match of the whole string: "*" stands for any run of characters,
    /// "?" for one character (e.g. "b?t*" matches "butter").
    /// </summary>
    public static bool IsLike(this string? str, string? pattern)
    {
        if (str == null || pattern == null) return false;
        var regex = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
        return Regex.IsMatch(str, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }
}
