/*
 * Reduces English word forms to lemmas. Trim lowercases the word and strips contractions and
 * surrounding punctuation. FindLemma first asks an optional morphology dictionary, then tries the
 * suffix rewrite tables, checking each candidate with a callback. Both dictionaries are optional,
 * and with no lemma dictionary every candidate counts as defined, so the first matching suffix
 * rule wins.
 */
#nullable enable

using System;

using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.Locale;
using IxvoNo.WordNet;

namespace IxvoNo.Common;

public class EnglishMorph : IWordMorph, IDisposable
{
    private readonly ILemmaDict? _lemmaDict;
    private readonly IMorphDict? _morphDict;

    /// <summary>
    /// Parallel to Addr: rule i replaces the ending Suffixes[i] with Addr[i], and Offsets and
    /// Counts pick the slice of rules used for each pos.Id.
    /// </summary>
    private static readonly string[] Suffixes =
    [
        "s", "ses", "xes", "zes", "ches", "shes", "men", "ies",

        "s", "ies", "es", "es",

        "ed", "ed", "ing", "ing",

        "er", "est", "er", "est"
    ];

    private static readonly string[] Addr =
    [
        "", "s", "x", "z", "ch", "sh", "man", "y",

        "", "y", "e", "",

        "e", "", "e", "",

        "", "", "e", "e"
    ];

    private static readonly string[] Contractions =
    [
        "'s", "'d", "'ll", "'ve", "'re", "n't", "'m",
       "’s", "’d", "’ll", "’ve", "’re", "n’t", "’m"
    ];

    private static readonly int[] Offsets = [0, 8, 16, 20];
    private static readonly int[] Counts = [8, 8, 4, 0];

    public EnglishMorph(ILemmaDict? lemmaDict, IMorphDict? morphDict)
    {
        _lemmaDict = lemmaDict;
        _morphDict = morphDict;
    }

    /// <summary>
    /// Disposes both dictionaries passed to the constructor, so this instance owns them.
    /// </summary>
    public void Dispose()
    {
        _morphDict?.Dispose();
        _lemmaDict?.Dispose();
    }

    public string Trim(string word, Func<string, bool> isDefinedFunc)
    {
        if (string.IsNullOrWhiteSpace(word)) return string.Empty;

        string lw = word.Trim().ToLowerInvariant();

        // 0) 先去除 English 縮寫符號
        lw = TrimContraction(lw);
        // Compares with the original word, so lowercasing or trimming alone also triggers the
        // check.
        if (lw != word && isDefinedFunc(lw)) return lw;

        // 1) 去除非拉丁語系之單字符號「前中後」處理
        string s1 = lw.TrimStartNonWordChars();
        string s2 = s1.TrimEndNonWordChars(true, '.');
        if (s2 != lw && isDefinedFunc(s2)) return s2;

        // 2) 去除非拉丁語系之單字符號「後 左到右」處理
        string s3 = s2.TrimEndNonWordChars();
        if (s3 != s2)
        {
            isDefinedFunc(s3);
            return s3;
        }
        return s3;
    }

    private static string TrimContraction(string lw)
    {
        foreach (string postfix in Contractions)
        {
            if (lw.EndsWith(postfix))
            {
                // Only the first matching ending in array order is removed, so "don't" becomes
                // "do".
                return lw[..^postfix.Length];
            }
        }
        return lw;
    }

    public string? FindLemma(string word, PartOfSpeech pos)
    {
        return FindLemma(word, pos, (lemma, partOfSpeech) => _lemmaDict?.IsDefined(lemma, partOfSpeech) ?? true);
    }

    public string? FindLemma(string word, PartOfSpeech pos, Func<string, PartOfSpeech, bool> isDefinedFunc)
    {
        if (string.IsNullOrWhiteSpace(word)) return word;
        if (pos.PosClass == "SATELLITE")
        {
            pos = PartOfSpeech.Of("adj")!;
        }

        // A dictionary answer is used only when it differs from the input; otherwise the rules
        // below run.
        string? word1 = _morphDict?.FindLemma(word, pos);
        if (word1 != null && word1 != word)
            return word1;

        if (pos.Flag == PartOfSpeechFlag.Adv)
            return null;

        if (pos.Flag == PartOfSpeechFlag.Noun)
        {
            if (word.EndsWith("ss") || word.Length <= 2)
                return null;
        }

        string suffix = string.Empty;
        string word2 = string.Empty;
        // A noun ending in "ful" is lemmatised without that ending, which is then put back, so
        // "cupsful" becomes "cupful".
        if (pos.Flag == PartOfSpeechFlag.Noun && word.EndsWith("ful"))
        {
            word2 = word[..^3];
            suffix = "ful";
        }

        if (word2.Length == 0)
            word2 = word;

        // pos.Id must be 0 to 3 or the lookup throws. For example, "boxes" in slice 0 tries "boxe"
        // via "s", and if that is rejected, "box" via "xes". Id 3 has no rules.
        int j = Offsets[pos.Id];
        int max = j + Counts[pos.Id];
        for (int i = j; i < max; i++)
        {
            if (word2.EndsWith(Suffixes[i]))
            {
                word1 = word2[..^Suffixes[i].Length] + Addr[i];
                bool isDefined = isDefinedFunc?.Invoke(word1, pos) ?? true;
                if (isDefined)
                    return word1 + suffix;
            }
        }

        // When no rule is accepted the word comes back unchanged, unlike adverbs, which yield
        // null.
        return word;
    }
}
