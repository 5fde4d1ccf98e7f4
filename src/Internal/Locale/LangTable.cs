/*
 * Holds a fixed table of language codes with their display names and answers lookups against it.
 * The static constructor splits the EntryJsonLine literal into lines, deserializes each into a
 * LangTableEntry and stores it in Entries under its LangCode, once, before any member runs.
 * GetEntry passes a code through LangTag and reads Entries. GetPrimarySubtagName calls GetEntry,
 * retries once with the primary subtag, then hands the found entry's name dictionary to
 * FindLangName. FindLangName tries an exact key, then the primary subtag, then English, then gives
 * up with null, which GetPrimarySubtagName turns into a non-null code string.
 */
namespace IxvoNo.Internal.Locale;

/// <summary>
/// Both attributes only silence the two spelling inspections named in their arguments, one for
/// string literals and one for comments. The table below is full of language names in many scripts
/// and transliterations, which such checks would flag line after line. The attributes are metadata
/// for analysis tools and do not change what the class does at run time. They sit on the class
/// rather than on the field, so they cover the comments in the methods as well as the literal.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "StringLiteralTypo")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "CommentTypo")]
internal static class LangTable
{
    // This table currently only contains languages that are popular and frequently used.
    // This is on purpose, to avoid the runtime lookup table from becoming too big.
    //
    // To add a new language, add a new line to `EntryJsonLine` with JSON that represents a new LangTableEntry.
    /// <summary>
    ///     Get the static <see cref="LangTableEntry"/> for the given language code (ISO 639-1 code like "ja" for Japanese,
    ///     e.g., "ja-JP").
    /// </summary>
    /// <param name="lang">A language code (ISO 639-1 code like "ja" for Japanese, e.g., "ja-JP").</param>
    /// <returns>
    ///     If an entry with the specified code exists in resource table, reference to corresponding
    ///     <see cref="LangTableEntry"/>; otherwise, <c>null</c>.
    /// </returns>
    internal static LangTableEntry? GetEntry(string lang)
    {
        // Null, empty and whitespace-only inputs return null here before LangTag sees them, so
        // TryParse is never called with them from this method. This also matters for
        // GetPrimarySubtagName: when its retry passes a null LangCode, this check turns it into a
        // plain miss instead of a dictionary lookup with a null key, which Dictionary would reject
        // with ArgumentNullException. Example: GetEntry("  ") and GetEntry(null) both yield null
        // without touching Entries.
        if (string.IsNullOrWhiteSpace(lang)) return null;

        // Canonicalize into primary BCP 47 language subtag format
        if (LangTag.TryParse(lang, out LangTag tag)) lang = tag.ToString();

        // The lookup uses tag.ToString() when LangTag parsed the input, and the raw input
        // otherwise. Entries compares keys with the default string comparer, which is ordinal and
        // case-sensitive, so a key is reachable only if this exact string equals the LangCode of a
        // table line. "ja" finds the Japanese entry, while an input that fails to parse keeps its
        // own casing and may find nothing. A miss returns null through GetValueOrDefault and never
        // throws. There is no fallback to the primary subtag here; GetPrimarySubtagName does that
        // retry itself.
        return Entries.GetValueOrDefault(lang);
    }

    /// <summary>
    ///     Given a language (e.g., "zh-CHT"), retrieve its name in the language <paramref name="inLang"/>, falling back to
    ///     the entry of its primary subtag (e.g., "zh") and finally to the language code itself.
    /// </summary>
    internal static string GetPrimarySubtagName(string lang, string inLang)
    {
        // Try to get specified entry
        string tryLang  = lang;
        // The first attempt passes the code exactly as given. GetEntry does its own LangTag
        // parsing, so this variable keeps the caller's spelling, not the parsed form. tryLang
        // tracks which code was last looked up, because the final fallback returns it: when no
        // entry or name is found, the caller gets back the code of the last attempt. Example:
        // "xx-YY" with no entry and a LangCode of "xx" returns "xx", not "xx-YY".
        var    entry = GetEntry(tryLang);

        // Try to get entry with primary subtag
        if (entry == null && LangTag.TryParse(lang, out LangTag tag) && tag.LangCode != lang)
        {
            // Replacing tryLang before the second lookup is what makes the fallback return the
            // primary subtag rather than the full code. The guard tag.LangCode != lang skips the
            // retry when the subtag is the same string, since GetEntry would only repeat a lookup
            // that already missed. Trace for the summary's example: "zh-CHT" misses, LangTag
            // reports LangCode "zh", tryLang becomes "zh", and the table line for "zh" supplies
            // the names. If LangCode is null, the guard still passes because null differs from
            // lang, and tryLang becomes null.
            tryLang  = tag.LangCode;
            // GetEntry handles a null tryLang through its IsNullOrWhiteSpace check and returns
            // null. entry then stays null and control reaches the fallback, where the
            // null-coalescing chain replaces the null tryLang with the original lang. A second
            // miss with a non-null subtag also leaves entry null, but then tryLang holds that
            // subtag and is what the caller receives. Only one retry is made: a code with several
            // subtags is not shortened step by step, only cut straight to its LangCode.
            entry = GetEntry(tryLang);
        }

        // An entry that is found but whose name dictionary yields nothing for inLang does not lead
        // to trying another entry. Control drops to the fallback, and the code string is returned
        // instead of a name. The pattern { } found matches any non-null string, so an empty name
        // would still be returned as found. Example: lang "ja" with inLang "zh-Hant" reads the
        // "zh-Hant" key of the Japanese entry directly. With inLang "de", and LangTag keeping "de"
        // as its LangCode, FindLangName falls through to the English name "Japanese".
        if (entry != null)
            if (FindLangName(inLang, entry.LangNames) is { } found)
                return found;

        // Fallback
        return tryLang ?? lang ?? string.Empty;
    }

    /// <summary>
    /// Picks a display name from langNames in three steps, each tried only if the previous one
    /// missed: the key lang as passed, then the LangCode from LangTag, then the key "en". Unlike
    /// GetEntry, the first lookup does not parse lang, so the caller's spelling must match a key
    /// exactly under langNames' own comparer. Example with a table entry whose names hold "en",
    /// "native", "zh" and "zh-Hant": "zh-Hant" hits directly. "zh-Hans" misses, then hits "zh" when
    /// LangTag reports that LangCode. "fr" misses both and returns the English name.
    /// </summary>
    internal static string? FindLangName(string lang, IDictionary<string, string> langNames)
    {
        // Matches language name with canonical BCP 47 form
        if (langNames.TryGetValue(lang, out string? found)) return found;

        // Match primary subtag only
        // Reason: Some of locale folders does not contains complex chinese locale names
        if (LangTag.TryParse(lang, out LangTag tag) && tag.LangCode != lang &&
            tag.LangCode != null    && langNames.TryGetValue(tag.LangCode, out found)) return found;

        // Fallback to English language name (all of lang list does have en name)
        if (lang != "en" && langNames.TryGetValue("en", out found)) return found;
        // This line is reached only when all three lookups miss. Whenever langNames contains an
        // "en" key it cannot be reached: lang "en" succeeds on the exact lookup, and any other
        // lang succeeds on the English fallback. Every "name" object in EntryJsonLine carries
        // "en". The subtag step needs a non-null LangCode that differs from lang, so a code
        // LangTag cannot parse goes straight from the exact lookup to the English one.
        // GetPrimarySubtagName treats null as no name and returns a code instead.
        return null;
    }

    /// <summary>
    /// Maps each LangCode to its deserialized entry. The static constructor fills it once, and the
    /// methods here only read it afterward, with no locking. Keys use the default ordinal,
    /// case-sensitive comparer, so "zh-Hant" and "zh-hant" are different keys, and GetEntry finds a
    /// line only with the exact casing written in EntryJsonLine. GetEntry hands out the stored
    /// LangTableEntry object itself, so every caller asking for the same code receives that same
    /// instance, and anything a caller changes through it is seen by every later caller.
    /// </summary>
    private static readonly Dictionary<string, LangTableEntry> Entries;
    /// <summary>
    /// Raw string literal with one JSON object per line, parsed line by line at type
    /// initialization. An object must not span lines, and blank or whitespace-only lines are not
    /// allowed, because such a segment fails to deserialize. The compiler strips the closing
    /// delimiter's indentation from each line and rejects any content line indented less, so new
    /// lines must keep at least this indentation. Each line must produce a LangCode unused by any
    /// other line, or the constructor throws. Line order has no effect on lookups: "zh-Hans",
    /// "zh-Hant", "lzh" and "grc" come after the two-letter codes and are found the same way.
    /// </summary>
    private const           string                             EntryJsonLine = """
                                                                               {"lang": "aa", "name": {"en": "Afar", "native": "Afar", "zh": "阿法尔语", "zh-Hant": "阿法爾語"}}
                                                                               {"lang": "ab", "name": {"en": "Abkhazian", "native": "аҧсуа", "zh": "阿布哈语", "zh-Hant": "阿布哈語"}}
                                                                               {"lang": "af", "name": {"en": "Afrikaans", "native": "Afrikaans", "zh": "南非荷兰语", "zh-Hant": "南非荷蘭語"}}
                                                                               {"lang": "ak", "name": {"en": "Akan", "native": "Akan", "zh": "阿坎语", "zh-Hant": "阿坎語"}}
                                                                               {"lang": "am", "name": {"en": "Amharic", "native": "አማርኛ", "zh": "阿姆哈拉语", "zh-Hant": "阿姆哈拉語"}}
                                                                               {"lang": "an", "name": {"en": "Aragonese", "native": "aragonés", "zh": "阿拉贡语", "zh-Hant": "阿拉貢語"}}
                                                                               {"lang": "ar", "region": "EG", "name": {"en": "Arabic", "native": "العربية", "zh": "阿拉伯语", "zh-Hant": "阿拉伯語"}}
                                                                               {"lang": "as", "name": {"en": "Assamese", "native": "অসমীয়া", "zh": "阿萨姆语", "zh-Hant": "阿薩姆語"}}
                                                                               {"lang": "av", "name": {"en": "Avar", "native": "авар", "zh": "阿瓦尔语", "zh-Hant": "阿瓦爾語"}}
                                                                               {"lang": "ay", "name": {"en": "Aymara", "native": "aymar aru", "zh": "艾马拉语", "zh-Hant": "艾馬拉語"}}
                                                                               {"lang": "az", "name": {"en": "Azerbaijani", "native": "azərbaycan dili", "zh": "阿塞拜疆语", "zh-Hant": "阿塞拜疆語"}}
                                                                               {"lang": "ba", "name": {"en": "Bashkir", "native": "башҡорт теле", "zh": "巴什基尔语", "zh-Hant": "巴什基爾語"}}
                                                                               {"lang": "be", "name": {"en": "Belarusian", "native": "беларуская мова", "zh": "白俄罗斯语", "zh-Hant": "白俄羅斯語"}}
                                                                               {"lang": "bg", "name": {"en": "Bulgarian", "native": "български език", "zh": "保加利亚语", "zh-Hant": "保加利亞語"}}
                                                                               {"lang": "bh", "name": {"en": "Bihari", "native": "Bihari", "zh": "比哈尔语", "zh-Hant": "比哈爾語"}}
                                                                               {"lang": "bi", "name": {"en": "Bislama", "native": "Bislama", "zh": "比斯拉马语", "zh-Hant": "比斯拉馬語"}}
                                                                               {"lang": "bm", "name": {"en": "Bambara", "native": "bamanankan", "zh": "班巴拉语", "zh-Hant": "班巴拉語"}}
                                                                               {"lang": "bn", "name": {"en": "Bengali", "native": "বাংলা", "zh": "孟加拉语", "zh-Hant": "孟加拉語"}}
                                                                               {"lang": "bo", "name": {"en": "Tibetan", "native": "བོད་སྐད", "zh": "藏语", "zh-Hant": "藏語"}}
                                                                               {"lang": "br", "name": {"en": "Breton", "native": "brezhoneg", "zh": "布列塔尼语", "zh-Hant": "布列塔尼語"}}
                                                                               {"lang": "bs", "name": {"en": "Bosnian", "native": "bosanski jezik", "zh": "波斯尼亚语", "zh-Hant": "波斯尼亞語"}}
                                                                               {"lang": "ca", "name": {"en": "Catalan", "native": "català", "zh": "加泰罗尼亚语", "zh-Hant": "加泰羅尼亞語"}}
                                                                               {"lang": "ce", "name": {"en": "Chechen", "native": "нохчийн мотт", "zh": "车臣语", "zh-Hant": "車臣語"}}
                                                                               {"lang": "ch", "name": {"en": "Chamorro", "native": "Chamoru", "zh": "查莫罗语", "zh-Hant": "查莫羅語"}}
                                                                               {"lang": "co", "name": {"en": "Corsican", "native": "corsu", "zh": "科西嘉语", "zh-Hant": "科西嘉語"}}
                                                                               {"lang": "cr", "name": {"en": "Cree", "native": "ᓀᐦᐃᔭᐤ", "zh": "克里语", "zh-Hant": "克里語"}}
                                                                               {"lang": "cs", "name": {"en": "Czech", "native": "čeština", "zh": "捷克语", "zh-Hant": "捷克語"}}
                                                                               {"lang": "cu", "name": {"en": "Old Church Slavonic", "native": "ѩзыкъ словѣньскъ", "zh": "古教会斯拉夫语", "zh-Hant": "古教會斯拉夫語"}}
                                                                               {"lang": "cv", "name": {"en": "Chuvash", "native": "чӑваш чӗлхи", "zh": "楚瓦什语", "zh-Hant": "楚瓦什語"}}
                                                                               {"lang": "cy", "name": {"en": "Welsh", "native": "Cymraeg", "zh": "威尔士语", "zh-Hant": "威爾士語"}}
                                                                               {"lang": "da", "name": {"en": "Danish", "native": "dansk", "zh": "丹麦语", "zh-Hant": "丹麥語"}}
                                                                               {"lang": "de", "region": "DE", "name": {"en": "German", "native": "Deutsch", "zh": "德语", "zh-Hant": "德語"}}
                                                                               {"lang": "dv", "name": {"en": "Divehi", "native": "ދިވެހި", "zh": "迪维希语", "zh-Hant": "迪維希語"}}
                                                                               {"lang": "dz", "name": {"en": "Dzongkha", "native": "རྫོང་ཁ", "zh": "不丹语", "zh-Hant": "不丹語"}}
                                                                               {"lang": "ee", "name": {"en": "Ewe", "native": "Eʋegbe", "zh": "埃维语", "zh-Hant": "埃維語"}}
                                                                               {"lang": "el", "name": {"en": "Greek", "native": "Ελληνικά", "zh": "希腊语", "zh-Hant": "希臘語"}}
                                                                               {"lang": "en", "region": "US", "name": {"en": "English", "native": "English", "zh": "英语", "zh-Hant": "英語"}}
                                                                               {"lang": "eo", "name": {"en": "Esperanto", "native": "Esperanto", "zh": "世界语", "zh-Hant": "世界語"}}
                                                                               {"lang": "es", "region": "ES", "name": {"en": "Spanish", "native": "español", "zh": "西班牙语", "zh-Hant": "西班牙語"}}
                                                                               {"lang": "et", "name": {"en": "Estonian", "native": "eesti", "zh": "爱沙尼亚语", "zh-Hant": "愛沙尼亞語"}}
                                                                               {"lang": "eu", "name": {"en": "Basque", "native": "euskara", "zh": "巴斯克语", "zh-Hant": "巴斯克語"}}
                                                                               {"lang": "fa", "name": {"en": "Persian", "native": "فارسی", "zh": "波斯语", "zh-Hant": "波斯語"}}
                                                                               {"lang": "ff", "name": {"en": "Fulah", "native": "Fulfulde", "zh": "富拉语", "zh-Hant": "富拉語"}}
                                                                               {"lang": "fi", "name": {"en": "Finnish", "native": "suomi", "zh": "芬兰语", "zh-Hant": "芬蘭語"}}
                                                                               {"lang": "fj", "name": {"en": "Fijian", "native": "vosa Vakaviti", "zh": "斐济语", "zh-Hant": "斐濟語"}}
                                                                               {"lang": "fo", "name": {"en": "Faroese", "native": "føroyskt", "zh": "法罗语", "zh-Hant": "法羅語"}}
                                                                               {"lang": "fr", "region": "FR", "name": {"en": "French", "native": "français", "zh": "法语", "zh-Hant": "法語"}}
                                                                               {"lang": "fy", "name": {"en": "Western Frisian", "native": "Frysk", "zh": "弗里斯兰语", "zh-Hant": "弗里斯蘭語"}}
                                                                               {"lang": "ga", "name": {"en": "Irish", "native": "Gaeilge", "zh": "爱尔兰语", "zh-Hant": "愛爾蘭語"}}
                                                                               {"lang": "gd", "name": {"en": "Scottish Gaelic", "native": "Gàidhlig", "zh": "苏格兰盖尔语", "zh-Hant": "蘇格蘭蓋爾語"}}
                                                                               {"lang": "gl", "name": {"en": "Galician", "native": "galego", "zh": "加利西亚语", "zh-Hant": "加利西亞語"}}
                                                                               {"lang": "gn", "name": {"en": "Guarani", "native": "Avañe'ẽ", "zh": "瓜拉尼语", "zh-Hant": "瓜拉尼語"}}
                                                                               {"lang": "gu", "name": {"en": "Gujarati", "native": "ગુજરાતી", "zh": "古吉拉特语", "zh-Hant": "古吉拉特語"}}
                                                                               {"lang": "gv", "name": {"en": "Manx", "native": "Gaelg", "zh": "马恩岛语", "zh-Hant": "馬恩島語"}}
                                                                               {"lang": "ha", "name": {"en": "Hausa", "native": "هَوُسَ", "zh": "豪萨语", "zh-Hant": "豪薩語"}}
                                                                               {"lang": "he", "name": {"en": "Hebrew", "native": "עברית", "zh": "希伯来语", "zh-Hant": "希伯來語"}}
                                                                               {"lang": "hi", "name": {"en": "Hindi", "native": "हिन्दी", "zh": "印地语", "zh-Hant": "印地語"}}
                                                                               {"lang": "ho", "name": {"en": "Hiri Motu", "native": "Hiri Motu", "zh": "希里莫图语", "zh-Hant": "希里莫圖語"}}
                                                                               {"lang": "hr", "name": {"en": "Croatian", "native": "hrvatski", "zh": "克罗地亚语", "zh-Hant": "克羅埃西亞語"}}
                                                                               {"lang": "ht", "name": {"en": "Haitian Creole", "native": "Kreyòl ayisyen", "zh": "海地克里奥尔语", "zh-Hant": "海地克里奧爾語"}}
                                                                               {"lang": "hu", "name": {"en": "Hungarian", "native": "magyar", "zh": "匈牙利语", "zh-Hant": "匈牙利語"}}
                                                                               {"lang": "hy", "name": {"en": "Armenian", "native": "հայերեն", "zh": "亚美尼亚语", "zh-Hant": "亞美尼亞語"}}
                                                                               {"lang": "hz", "name": {"en": "Herero", "native": "Otjiherero", "zh": "赫雷罗语", "zh-Hant": "赫雷羅語"}}
                                                                               {"lang": "ia", "name": {"en": "Interlingua", "native": "Interlingua", "zh": "国际语", "zh-Hant": "國際語"}}
                                                                               {"lang": "id", "name": {"en": "Indonesian", "native": "Bahasa Indonesia", "zh": "印度尼西亚语", "zh-Hant": "印尼語"}}
                                                                               {"lang": "ie", "name": {"en": "Interlingue", "native": "Interlingue", "zh": "国际辅助语", "zh-Hant": "國際輔助語"}}
                                                                               {"lang": "ig", "name": {"en": "Igbo", "native": "Asụsụ Igbo", "zh": "伊博语", "zh-Hant": "伊博語"}}
                                                                               {"lang": "ii", "name": {"en": "Sichuan Yi", "native": "ꆈꌠꉙ", "zh": "彝语", "zh-Hant": "彝語"}}
                                                                               {"lang": "ik", "name": {"en": "Inupiaq", "native": "Iñupiaq", "zh": "依努皮克语", "zh-Hant": "依努皮克語"}}
                                                                               {"lang": "io", "name": {"en": "Ido", "native": "Ido", "zh": "伊多语", "zh-Hant": "伊多語"}}
                                                                               {"lang": "is", "name": {"en": "Icelandic", "native": "íslenska", "zh": "冰岛语", "zh-Hant": "冰島語"}}
                                                                               {"lang": "it", "region": "IT", "name": {"en": "Italian", "native": "italiano", "zh": "意大利语", "zh-Hant": "意大利語"}}
                                                                               {"lang": "iu", "name": {"en": "Inuktitut", "native": "ᐃᓄᒃᑎᑐᑦ", "zh": "因纽特语", "zh-Hant": "因紐特語"}}
                                                                               {"lang": "ja", "region": "JP", "name": {"en": "Japanese", "native": "日本語", "zh": "日语", "zh-Hant": "日語"}}
                                                                               {"lang": "jv", "name": {"en": "Javanese", "native": "Basa Jawa", "zh": "爪哇语", "zh-Hant": "爪哇語"}}
                                                                               {"lang": "ka", "name": {"en": "Georgian", "native": "ქართული", "zh": "格鲁吉亚语", "zh-Hant": "喬治亞語"}}
                                                                               {"lang": "kg", "name": {"en": "Kongo", "native": "KiKongo", "zh": "刚果语", "zh-Hant": "剛果語"}}
                                                                               {"lang": "ki", "name": {"en": "Kikuyu", "native": "Gikuyu", "zh": "基库尤语", "zh-Hant": "基庫尤語"}}
                                                                               {"lang": "kj", "name": {"en": "Kuanyama", "native": "Kuanyama", "zh": "宽亚马语", "zh-Hant": "寬亞馬語"}}
                                                                               {"lang": "kk", "name": {"en": "Kazakh", "native": "қазақ тілі", "zh": "哈萨克语", "zh-Hant": "哈薩克語"}}
                                                                               {"lang": "kl", "name": {"en": "Kalaallisut", "native": "kalaallisut", "zh": "格陵兰语", "zh-Hant": "格陵蘭語"}}
                                                                               {"lang": "km", "name": {"en": "Khmer", "native": "ខ្មែរ", "zh": "高棉语", "zh-Hant": "高棉語"}}
                                                                               {"lang": "kn", "name": {"en": "Kannada", "native": "ಕನ್ನಡ", "zh": "卡纳达语", "zh-Hant": "卡納達語"}}
                                                                               {"lang": "ko", "region": "KR", "name": {"en": "Korean", "native": "한국어", "zh": "韩语", "zh-Hant": "韓語"}}
                                                                               {"lang": "kr", "name": {"en": "Kanuri", "native": "Kanuri", "zh": "卡努里语", "zh-Hant": "卡努里語"}}
                                                                               {"lang": "ks", "name": {"en": "Kashmiri", "native": "کٲشُر", "zh": "克什米尔语", "zh-Hant": "克什米爾語"}}
                                                                               {"lang": "ku", "name": {"en": "Kurdish", "native": "Kurdî", "zh": "库尔德语", "zh-Hant": "庫爾德語"}}
                                                                               {"lang": "kv", "name": {"en": "Komi", "native": "коми", "zh": "科米语", "zh-Hant": "科米語"}}
                                                                               {"lang": "kw", "name": {"en": "Cornish", "native": "Kernewek", "zh": "康沃尔语", "zh-Hant": "康沃爾語"}}
                                                                               {"lang": "ky", "name": {"en": "Kyrgyz", "native": "кыргыз тили", "zh": "吉尔吉斯语", "zh-Hant": "吉爾吉斯語"}}
                                                                               {"lang": "la", "name": {"en": "Latin", "native": "latine", "zh": "拉丁语", "zh-Hant": "拉丁語"}}
                                                                               {"lang": "lb", "name": {"en": "Luxembourgish", "native": "Lëtzebuergesch", "zh": "卢森堡语", "zh-Hant": "盧森堡語"}}
                                                                               {"lang": "lg", "name": {"en": "Ganda", "native": "Luganda", "zh": "干达语", "zh-Hant": "干達語"}}
                                                                               {"lang": "li", "name": {"en": "Limburgish", "native": "Limburgs", "zh": "林堡语", "zh-Hant": "林堡語"}}
                                                                               {"lang": "ln", "name": {"en": "Lingala", "native": "Lingála", "zh": "林加拉语", "zh-Hant": "林加拉語"}}
                                                                               {"lang": "lo", "name": {"en": "Lao", "native": "ພາສາລາວ", "zh": "老挝语", "zh-Hant": "老撾語"}}
                                                                               {"lang": "lt", "name": {"en": "Lithuanian", "native": "lietuvių", "zh": "立陶宛语", "zh-Hant": "立陶宛語"}}
                                                                               {"lang": "lu", "name": {"en": "Luba-Katanga", "native": "Tshiluba", "zh": "卢巴-加丹加语", "zh-Hant": "盧巴-加丹加語"}}
                                                                               {"lang": "lv", "name": {"en": "Latvian", "native": "latviešu", "zh": "拉脱维亚语", "zh-Hant": "拉脫維亞語"}}
                                                                               {"lang": "mg", "name": {"en": "Malagasy", "native": "Malagasy", "zh": "马尔加什语", "zh-Hant": "馬爾加什語"}}
                                                                               {"lang": "mh", "name": {"en": "Marshallese", "native": "Kajin M̧ajeļ", "zh": "马绍尔语", "zh-Hant": "馬紹爾語"}}
                                                                               {"lang": "mi", "name": {"en": "Māori", "native": "te reo Māori", "zh": "毛利语", "zh-Hant": "毛利語"}}
                                                                               {"lang": "mk", "name": {"en": "Macedonian", "native": "македонски", "zh": "马其顿语", "zh-Hant": "馬其頓語"}}
                                                                               {"lang": "ml", "name": {"en": "Malayalam", "native": "മലയാളം", "zh": "马拉雅拉姆语", "zh-Hant": "馬拉雅拉姆語"}}
                                                                               {"lang": "mn", "name": {"en": "Mongolian", "native": "монгол", "zh": "蒙古语", "zh-Hant": "蒙古語"}}
                                                                               {"lang": "mr", "name": {"en": "Marathi", "native": "मराठी", "zh": "马拉地语", "zh-Hant": "馬拉地語"}}
                                                                               {"lang": "ms", "name": {"en": "Malay", "native": "Bahasa Melayu", "zh": "马来语", "zh-Hant": "馬來語"}}
                                                                               {"lang": "mt", "name": {"en": "Maltese", "native": "Malti", "zh": "马耳他语", "zh-Hant": "馬耳他語"}}
                                                                               {"lang": "my", "name": {"en": "Burmese", "native": "မြန်မာ", "zh": "缅甸语", "zh-Hant": "緬甸語"}}
                                                                               {"lang": "na", "name": {"en": "Nauru", "native": "Dorerin Naoero", "zh": "瑙鲁语", "zh-Hant": "瑙魯語"}}
                                                                               {"lang": "nb", "name": {"en": "Norwegian Bokmål", "native": "Norsk bokmål", "zh": "挪威布克莫尔语", "zh-Hant": "挪威布克莫爾語"}}
                                                                               {"lang": "nd", "name": {"en": "North Ndebele", "native": "isiNdebele", "zh": "北恩德贝莱语", "zh-Hant": "北恩德貝萊語"}}
                                                                               {"lang": "ne", "name": {"en": "Nepali", "native": "नेपाली", "zh": "尼泊尔语", "zh-Hant": "尼泊爾語"}}
                                                                               {"lang": "ng", "name": {"en": "Ndonga", "native": "Owambo", "zh": "恩多加语", "zh-Hant": "恩多加語"}}
                                                                               {"lang": "nl", "name": {"en": "Dutch", "native": "Nederlands", "zh": "荷兰语", "zh-Hant": "荷蘭語"}}
                                                                               {"lang": "nn", "name": {"en": "Norwegian Nynorsk", "native": "Norsk nynorsk", "zh": "挪威新挪威语", "zh-Hant": "挪威新挪威語"}}
                                                                               {"lang": "no", "name": {"en": "Norwegian", "native": "norsk", "zh": "挪威语", "zh-Hant": "挪威語"}}
                                                                               {"lang": "nr", "name": {"en": "South Ndebele", "native": "isiNdebele", "zh": "南恩德贝莱语", "zh-Hant": "南恩德貝萊語"}}
                                                                               {"lang": "nv", "name": {"en": "Navajo", "native": "Diné bizaad", "zh": "纳瓦荷语", "zh-Hant": "納瓦荷語"}}
                                                                               {"lang": "ny", "name": {"en": "Chichewa", "native": "chiCheŵa", "zh": "尼扬贾语", "zh-Hant": "尼揚賈語"}}
                                                                               {"lang": "oc", "name": {"en": "Occitan", "native": "occitan", "zh": "奥克西坦语", "zh-Hant": "奧克西坦語"}}
                                                                               {"lang": "oj", "name": {"en": "Ojibwe", "native": "Ojibwe", "zh": "奥吉布瓦语", "zh-Hant": "奧吉布瓦語"}}
                                                                               {"lang": "om", "name": {"en": "Oromo", "native": "Afaan Oromoo", "zh": "奥罗莫语", "zh-Hant": "奧羅莫語"}}
                                                                               {"lang": "or", "name": {"en": "Oriya", "native": "ଓଡ଼ିଆ", "zh": "奥里亚语", "zh-Hant": "奧里亞語"}}
                                                                               {"lang": "os", "name": {"en": "Ossetian", "native": "ирон æвзаг", "zh": "奥塞梯语", "zh-Hant": "奧塞梯語"}}
                                                                               {"lang": "pa", "name": {"en": "Punjabi", "native": "ਪੰਜਾਬੀ", "zh": "旁遮普语", "zh-Hant": "旁遮普語"}}
                                                                               {"lang": "pi", "name": {"en": "Pali", "native": "Pāli", "zh": "巴利语", "zh-Hant": "巴利語"}}
                                                                               {"lang": "pl", "name": {"en": "Polish", "native": "polski", "zh": "波兰语", "zh-Hant": "波蘭語"}}
                                                                               {"lang": "ps", "name": {"en": "Pashto", "native": "پښتو", "zh": "普什图语", "zh-Hant": "普什圖語"}}
                                                                               {"lang": "pt", "region": "PT", "name": {"en": "Portuguese", "native": "português", "zh": "葡萄牙语", "zh-Hant": "葡萄牙語"}}
                                                                               {"lang": "qu", "name": {"en": "Quechua", "native": "Runa Simi", "zh": "克丘亚语", "zh-Hant": "克丘亞語"}}
                                                                               {"lang": "rm", "name": {"en": "Romansh", "native": "rumantsch", "zh": "罗曼什语", "zh-Hant": "羅曼什語"}}
                                                                               {"lang": "rn", "name": {"en": "Kirundi", "native": "Kirundi", "zh": "基隆迪语", "zh-Hant": "基隆迪語"}}
                                                                               {"lang": "ro", "name": {"en": "Romanian", "native": "română", "zh": "罗马尼亚语", "zh-Hant": "羅馬尼亞語"}}
                                                                               {"lang": "ru", "region": "RU", "name": {"en": "Russian", "native": "русский", "zh": "俄语", "zh-Hant": "俄語"}}
                                                                               {"lang": "rw", "name": {"en": "Kinyarwanda", "native": "Ikinyarwanda", "zh": "基尼亚卢旺达语", "zh-Hant": "基尼亞盧旺達語"}}
                                                                               {"lang": "sa", "name": {"en": "Sanskrit", "native": "संस्कृतम्", "zh": "梵语", "zh-Hant": "梵語"}}
                                                                               {"lang": "sc", "name": {"en": "Sardinian", "native": "sardu", "zh": "撒丁语", "zh-Hant": "撒丁語"}}
                                                                               {"lang": "sd", "name": {"en": "Sindhi", "native": "सिन्धी", "zh": "信德语", "zh-Hant": "信德語"}}
                                                                               {"lang": "se", "name": {"en": "Northern Sami", "native": "davvisámegiella", "zh": "北萨米语", "zh-Hant": "北薩米語"}}
                                                                               {"lang": "sg", "name": {"en": "Sango", "native": "yângâ tî sängö", "zh": "桑戈语", "zh-Hant": "桑戈語"}}
                                                                               {"lang": "sh", "name": {"en": "Serbo-Croatian", "native": "srpskohrvatski", "zh": "塞尔维亚-克罗地亚语", "zh-Hant": "塞爾維亞-克羅地亞語"}}
                                                                               {"lang": "si", "name": {"en": "Sinhala", "native": "සිංහල", "zh": "僧伽罗语", "zh-Hant": "僧伽羅語"}}
                                                                               {"lang": "sk", "name": {"en": "Slovak", "native": "slovenčina", "zh": "斯洛伐克语", "zh-Hant": "斯洛伐克語"}}
                                                                               {"lang": "sl", "name": {"en": "Slovenian", "native": "slovenščina", "zh": "斯洛文尼亚语", "zh-Hant": "斯洛文尼亞語"}}
                                                                               {"lang": "sm", "name": {"en": "Samoan", "native": "gagana fa'a Samoa", "zh": "萨摩亚语", "zh-Hant": "薩摩亞語"}}
                                                                               {"lang": "sn", "name": {"en": "Shona", "native": "chiShona", "zh": "绍纳语", "zh-Hant": "紹納語"}}
                                                                               {"lang": "so", "name": {"en": "Somali", "native": "Soomaaliga", "zh": "索马里语", "zh-Hant": "索馬里語"}}
                                                                               {"lang": "sq", "name": {"en": "Albanian", "native": "shqip", "zh": "阿尔巴尼亚语", "zh-Hant": "阿爾巴尼亞語"}}
                                                                               {"lang": "sr", "name": {"en": "Serbian", "native": "српски", "zh": "塞尔维亚语", "zh-Hant": "塞爾維亞語"}}
                                                                               {"lang": "ss", "name": {"en": "Swati", "native": "SiSwati", "zh": "斯威士语", "zh-Hant": "斯威士語"}}
                                                                               {"lang": "st", "name": {"en": "Southern Sotho", "native": "Sesotho", "zh": "南索托语", "zh-Hant": "南索托語"}}
                                                                               {"lang": "su", "name": {"en": "Sundanese", "native": "Basa Sunda", "zh": "巽他语", "zh-Hant": "巽他語"}}
                                                                               {"lang": "sv", "name": {"en": "Swedish", "native": "svenska", "zh": "瑞典语", "zh-Hant": "瑞典語"}}
                                                                               {"lang": "sw", "name": {"en": "Swahili", "native": "Kiswahili", "zh": "斯瓦希里语", "zh-Hant": "斯瓦希里語"}}
                                                                               {"lang": "ta", "name": {"en": "Tamil", "native": "தமிழ்", "zh": "泰米尔语", "zh-Hant": "泰米爾語"}}
                                                                               {"lang": "te", "name": {"en": "Telugu", "native": "తెలుగు", "zh": "泰卢固语", "zh-Hant": "泰盧固語"}}
                                                                               {"lang": "tg", "name": {"en": "Tajik", "native": "тоҷикӣ", "zh": "塔吉克语", "zh-Hant": "塔吉克語"}}
                                                                               {"lang": "th", "name": {"en": "Thai", "native": "ไทย", "zh": "泰语", "zh-Hant": "泰語"}}
                                                                               {"lang": "ti", "name": {"en": "Tigrinya", "native": "ትግርኛ", "zh": "提格利尼亚语", "zh-Hant": "提格利尼亞語"}}
                                                                               {"lang": "tk", "name": {"en": "Turkmen", "native": "Türkmen", "zh": "土库曼语", "zh-Hant": "土庫曼語"}}
                                                                               {"lang": "tl", "name": {"en": "Tagalog", "native": "Tagalog", "zh": "他加禄语", "zh-Hant": "他加祿語"}}
                                                                               {"lang": "tn", "name": {"en": "Tswana", "native": "Setswana", "zh": "茨瓦纳语", "zh-Hant": "茨瓦納語"}}
                                                                               {"lang": "to", "name": {"en": "Tongan", "native": "faka Tonga", "zh": "汤加语", "zh-Hant": "湯加語"}}
                                                                               {"lang": "tr", "name": {"en": "Turkish", "native": "Türkçe", "zh": "土耳其语", "zh-Hant": "土耳其語"}}
                                                                               {"lang": "ts", "name": {"en": "Tsonga", "native": "Xitsonga", "zh": "宗加语", "zh-Hant": "宗加語"}}
                                                                               {"lang": "tt", "name": {"en": "Tatar", "native": "татарча", "zh": "鞑靼语", "zh-Hant": "韃靼語"}}
                                                                               {"lang": "tw", "name": {"en": "Twi", "native": "Twi", "zh": "契维语", "zh-Hant": "契維語"}}
                                                                               {"lang": "ty", "name": {"en": "Tahitian", "native": "Reo Tahiti", "zh": "塔希提语", "zh-Hant": "塔希提語"}}
                                                                               {"lang": "ug", "name": {"en": "Uyghur", "native": "ئۇيغۇرچە", "zh": "维吾尔语", "zh-Hant": "維吾爾語"}}
                                                                               {"lang": "uk", "name": {"en": "Ukrainian", "native": "українська", "zh": "乌克兰语", "zh-Hant": "烏克蘭語"}}
                                                                               {"lang": "ur", "name": {"en": "Urdu", "native": "اردو", "zh": "乌尔都语", "zh-Hant": "烏爾都語"}}
                                                                               {"lang": "uz", "name": {"en": "Uzbek", "native": "o‘zbek", "zh": "乌兹别克语", "zh-Hant": "烏茲別克語"}}
                                                                               {"lang": "ve", "name": {"en": "Venda", "native": "Tshivenḓa", "zh": "文达语", "zh-Hant": "文達語"}}
                                                                               {"lang": "vi", "name": {"en": "Vietnamese", "native": "Tiếng Việt", "zh": "越南语", "zh-Hant": "越南語"}}
                                                                               {"lang": "vo", "name": {"en": "Volapük", "native": "Volapük", "zh": "沃拉普克语", "zh-Hant": "沃拉普克語"}}
                                                                               {"lang": "wa", "name": {"en": "Walloon", "native": "walon", "zh": "瓦龙语", "zh-Hant": "瓦龍語"}}
                                                                               {"lang": "wo", "name": {"en": "Wolof", "native": "Wolof", "zh": "沃洛夫语", "zh-Hant": "沃洛夫語"}}
                                                                               {"lang": "xh", "name": {"en": "Xhosa", "native": "isiXhosa", "zh": "科萨语", "zh-Hant": "科薩語"}}
                                                                               {"lang": "yi", "name": {"en": "Yiddish", "native": "ייִדיש", "zh": "意第绪语", "zh-Hant": "意第緒語"}}
                                                                               {"lang": "yo", "name": {"en": "Yoruba", "native": "Yorùbá", "zh": "约鲁巴语", "zh-Hant": "約魯巴語"}}
                                                                               {"lang": "za", "name": {"en": "Zhuang", "native": "Cuengh", "zh": "壮语", "zh-Hant": "壯語"}}
                                                                               {"lang": "zh", "region": "CN", "name": {"en": "Chinese", "native": "中文", "zh": "中文", "zh-Hant": "中文"}}
                                                                               {"lang": "zu", "name": {"en": "Zulu", "native": "isiZulu", "zh": "祖鲁语", "zh-Hant": "祖魯語"}}
                                                                               {"lang": "zh-Hans", "region": "CN", "name": {"en": "Chinese (Simplified)", "native": "简体中文", "zh": "简体中文", "zh-Hant": "簡體中文"}}
                                                                               {"lang": "zh-Hant", "region": "TW", "name": {"en": "Chinese (Traditional)", "native": "繁體中文", "zh": "繁体中文", "zh-Hant": "繁體中文"}}
                                                                               {"lang": "lzh", "region": "TW", "name": {"en": "Classical Chinese", "native": "文言文", "zh": "文言文", "zh-Hant": "文言文"}}
                                                                               {"lang": "grc", "name": {"en": "Ancient Greek", "native": "Ἑλληνικά", "zh": "古希腊语", "zh-Hant": "古希臘語"}}
                                                                               """;

    /// <summary>
    /// Runs once, before the first access to any member of LangTable, and builds Entries from the
    /// literal. An exception here, such as from a malformed line or a repeated code, surfaces as a
    /// TypeInitializationException on that first access. Every later use of the class in the same
    /// process throws again, so one bad line disables all lookups, not just its own. The whole
    /// table is parsed at that moment, however few codes are looked up afterward.
    /// </summary>
    static LangTable()
    {
        // The collection expression [] creates an empty Dictionary through its parameterless
        // constructor, so the default string comparer applies: ordinal and case-sensitive. A
        // case-insensitive comparer would change which inputs GetEntry can match, for instance
        // letting "ZH-HANT" reach the "zh-Hant" line. It would also make codes that differ only in
        // case collide as duplicates during the loop below. The field is readonly, so this is the
        // only place it can be assigned. Entries could still be added or removed later, but
        // nothing in this class does so after the loop.
        Entries = [];
        // Splits only on '\n'. If the source file is saved with CRLF endings, each segment keeps a
        // trailing '\r', which the JSON reader accepts as whitespace after the object, so both
        // line-ending styles parse. The lines holding the opening and closing quotes are not part
        // of the literal's content, so no empty segment appears at either end. An empty segment
        // would come only from a blank line inside the literal, including one just before the
        // closing delimiter, and would stop type initialization.
        foreach (string jsonSegment in EntryJsonLine.Split('\n'))
        {
            // Deserializes with default JsonSerializer options: property names match
            // case-sensitively, and comments and trailing commas are rejected, so a line ending in
            // a comma or carrying a // note throws JsonException. How the JSON fields bind to
            // LangTableEntry is set by that type, not here. The ! only silences the nullable
            // warning. A line that is the literal null returns null, and the next line then throws
            // NullReferenceException when reading LangCode. Unless LangTableEntry says otherwise,
            // unknown fields are skipped by default, so a misspelled field name on a new line is
            // dropped without an error.
            LangTableEntry entry = System.Text.Json.JsonSerializer.Deserialize<LangTableEntry>(jsonSegment)!;
            // Add is used rather than the indexer, so a second line with the same LangCode throws
            // ArgumentException instead of overwriting the first. A null LangCode throws
            // ArgumentNullException. Either one aborts the constructor. Keys are stored exactly as
            // deserialized, so the form written on a line is the only spelling GetEntry can match
            // after its LangTag step. Example: the line for "zh-Hant" is keyed "zh-Hant". A second
            // line using "zh-Hant" would stop initialization, whereas one using "zh-hant" would be
            // stored as a separate key under the case-sensitive comparer.
            Entries.Add(entry.LangCode, entry);
        }
    }
}
