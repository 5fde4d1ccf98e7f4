/*
 * Collects word statistics for a text: a word total, the sentence list, and per-word entries keyed
 * by string, each holding its occurrence locations. MergeWith folds results together and re-bases
 * sentence indexes so that locations point into the merged list. CalcDf derives one overall
 * frequency rank from the entries. WordLocation's comma form is a compact text encoding that Parse
 * reads back.
 */
using IxvoNo.Internal;
using IxvoNo.Lexicon;
using System.IO.Compression;
using System.Text.Json.Serialization;

namespace IxvoNo.Text;

public class TextStatResult
{
    private readonly List<string> _sentences;
    private readonly Dictionary<string, WordInfo> _wordInfoDictionary;

    /// <summary>
    /// Gives the instance its own new empty list and dictionary.
    /// </summary>
    public TextStatResult() : this(0, [], [])
    {
    }

    public TextStatResult(
        int totalWords,
        List<string> sentences,
        Dictionary<string, WordInfo> wordInfoDictionary)
    {
        TotalWords = totalWords;
        _sentences = Check.NotNull(sentences, nameof(sentences));
        _wordInfoDictionary = Check.NotNull(wordInfoDictionary, nameof(wordInfoDictionary));
    }

    public int TotalWords { get; private set; }

    public IReadOnlyList<string> Sentences => _sentences;

    public IReadOnlyDictionary<string, WordInfo> WordInfoDictionary => _wordInfoDictionary;

    public static TextStatResult Empty { get; } = new();

    /// <summary>
    /// Lists the most frequent words first. OrderByDescending is stable, so words with equal counts
    /// keep dictionary enumeration order.
    /// </summary>
    public IReadOnlyList<WordInfo> GetSortedWordInfos() =>
    [
        .. _wordInfoDictionary.Values.OrderByDescending(t => t.Locations.Count)
    ];

    /// <summary>
    /// Each word adds 1 + log2(occurrences) to its rank's weight: a word seen once weighs 1, and
    /// one seen 4 times weighs 3. Ranks are then read from the highest key down while the share of
    /// total weight accumulates. The loop stops at the first rank whose threshold is met: Low 20%,
    /// Advanced2 15%, Advanced1 and Medium2 12%, Medium1 and Elementary 10%, Entry at once. If none
    /// is met, the last key read is returned.
    /// </summary>
    public int CalcDf()
    {
        if (WordInfoDictionary.Count == 0)
        {
            return 0;
        }

        var dict = new Dictionary<int, double>();
        double totalWeight = 0;
        bool allWordsUnranked = true;

        foreach (var wordInfo in WordInfoDictionary.Values)
        {
            // Only words whose rank equals FreqRankNone exactly count as unranked. Out-of-range
            // ranks clear this flag but are still weighed as FreqRankLow.
            allWordsUnranked = allWordsUnranked && wordInfo.FreqRank == FreqRankUtils.FreqRankNone;
            int freqRank = wordInfo.FreqRank <= FreqRankUtils.FreqRankNone || wordInfo.FreqRank > FreqRankUtils.MaxFreqRank
                ? FreqRankUtils.FreqRankLow
                : wordInfo.FreqRank;
            double weight = 1 + Math.Log(wordInfo.Locations.Count, 2);
            totalWeight += weight;
            if (!dict.TryAdd(freqRank, weight))
            {
                dict[freqRank] += weight;
            }
        }

        if (allWordsUnranked)
        {
            return FreqRankUtils.FreqRankNone;
        }

        var sortedItems = dict.OrderByDescending(t => t.Key).ToList();
        int df = FreqRankUtils.FreqRankNone;
        double percentage = 0;

        foreach (var item in sortedItems)
        {
            df = item.Key;
            // Example: with total weight 10, if earlier ranks added 0.05, a rank weighing 1 brings
            // the share to 0.15. That stops the loop at Advanced2 but not at Low.
            percentage += item.Value / totalWeight;
            if (df == FreqRankUtils.FreqRankLow && percentage >= 0.2)
            {
                break;
            }

            if (df == FreqRankUtils.FreqRankAdvanced2 && percentage >= 0.15)
            {
                break;
            }

            if (df == FreqRankUtils.FreqRankAdvanced1 && percentage >= 0.12)
            {
                break;
            }

            if (df == FreqRankUtils.FreqRankMedium2 && percentage >= 0.12)
            {
                break;
            }

            if (df == FreqRankUtils.FreqRankMedium1 && percentage >= 0.1)
            {
                break;
            }

            if (df == FreqRankUtils.FreqRankElementary && percentage >= 0.1)
            {
                break;
            }

            if (df == FreqRankUtils.FreqRankEntry)
            {
                break;
            }
        }

        return df;
    }

    /// <summary>
    /// A null argument is ignored. Incoming sentences are appended, and each incoming location's
    /// SentenceIndex is shifted by the sentence count held before the merge. With 5 sentences
    /// already here, index 2 from other becomes 7.
    /// </summary>
    public void MergeWith(TextStatResult other)
    {
        if (other == null)
        {
            return;
        }

        TotalWords += other.TotalWords;
        int sentenceOffset = _sentences.Count;
        _sentences.AddRange(other.Sentences);

        foreach (var kvp in other.WordInfoDictionary)
        {
            var otherInfo = kvp.Value;
            _wordInfoDictionary.TryGetValue(kvp.Key, out var existingInfo);
            // A word new to this result gets a fresh WordInfo copied from other's fields, with no
            // locations and IsProperNoun false, so other's objects are not shared. An existing
            // entry keeps its own fields and only gains locations.
            if (existingInfo == null)
            {
                existingInfo = new WordInfo(
                    otherInfo.Word,
                    otherInfo.Lemma,
                    otherInfo.Id,
                    otherInfo.RefId,
                    otherInfo.FreqRank,
                    otherInfo.Def);
                _wordInfoDictionary.Add(kvp.Key, existingInfo);
            }

            foreach (var loc in otherInfo.Locations)
            {
                // Only index, position and length are carried over. Level, krank, ids, due,
                // proper-noun and rank fields take the constructor defaults.
                var newLoc = new WordLocation(
                    sentenceOffset + loc.SentenceIndex,
                    loc.Pos,
                    loc.Len);
                existingInfo.AddLocation(newLoc);
            }
        }
    }
}

/// <summary>
/// Represents statistics for a single word across the sentences of a text.
/// </summary>
public class WordInfo
{
    private readonly List<WordLocation> _locations = [];

    /// <summary>
    /// Backs IsProperNoun. The property is JSON-ignored and the constructor never sets it, so it
    /// starts false on every new or deserialized instance.
    /// </summary>
    private bool _forceProperNoun;

    /// <summary>
    /// Also used for JSON deserialization. Locations are optional and are copied into the private
    /// list, and a null refId falls back to id.
    /// </summary>
    [JsonConstructor]
    public WordInfo(
        string word,
        string lemma,
        string id,
        string refId,
        int freqRank,
        string def,
        IReadOnlyList<WordLocation> locations = null)
    {
        Word = Check.NotEmpty(word, nameof(word));
        Lemma = Check.NotEmpty(lemma, nameof(lemma));
        Id = id;
        RefId = refId ?? id;
        FreqRank = freqRank;
        Def = def;
        if (locations != null)
        {
            _locations.AddRange(locations);
        }
    }

    public string Lemma { get; }
    public string Word { get; }

    public string Def { get; }

    [JsonIgnore]
    public bool IsProperNoun
    {
        get => _forceProperNoun;
        set => _forceProperNoun = value;
    }

    public IReadOnlyList<WordLocation> Locations => _locations;

    public string Id { get; }

    public string RefId { get; }

    public int FreqRank { get; }

    public void AddLocation(WordLocation location)
    {
        _locations.Add(location);
    }
}

/// <summary>
/// Represents the location and context of a word within a sentence.
/// </summary>
public class WordLocation
{
    public WordLocation(int sentenceIndex, int pos, int len, int? level = null,
        string krank = null, string kitemId = null,
        string refId = null, bool due = false, bool isProperNoun = false, int freqRank = 0)
    {
        SentenceIndex = sentenceIndex;
        Pos = pos;
        Len = len;
        Level = level;
        Krank = krank;
        KitemId = kitemId;
        RefId = refId;
        Due = due;
        IsProperNoun = isProperNoun;
        FreqRank = freqRank;
    }

    [JsonPropertyName("sentenceIndex")]
    public int SentenceIndex { get; }

    [JsonPropertyName("pos")]
    public int Pos { get; }

    [JsonPropertyName("len")]
    public int Len { get; }

    [JsonPropertyName("kitemId")]
    public string KitemId { get; }

    [JsonPropertyName("refId")]
    public string RefId { get; }

    [JsonPropertyName("due")]
    public bool Due { get; set; }

    [JsonPropertyName("level")]
    public int? Level { get; set; }

    [JsonPropertyName("krank")]
    public string Krank { get; set; }

    [JsonPropertyName("pn")]
    public bool IsProperNoun { get; }

    [JsonPropertyName("fr")]
    public int FreqRank { get; }

    /// <summary>
    /// Returns the word's slice of the sentence, or an empty string when Pos or Len fall outside
    /// it. For example, Pos 4 and Len 4 on "The cats sat" give "cats".
    /// </summary>
    public string GetWord(string sen)
    {
        if (Pos < 0 || Pos >= sen.Length)
        {
            return string.Empty;
        }

        if (Len <= 0 || Pos + Len > sen.Length)
        {
            return string.Empty;
        }

        return sen.Substring(Pos, Len);
    }

    /// <summary>
    /// The short three-field form is written whenever KitemId is null or empty, dropping level,
    /// krank and the later fields. A null Level prints as an empty field, which ParseInt reads back
    /// as null.
    /// </summary>
    public string ToCommaString()
    {
        if (!string.IsNullOrEmpty(KitemId))
        {
            return $"{SentenceIndex},{Pos},{Len},{Level},{Krank},{KitemId},{RefId},{Due},{IsProperNoun},{FreqRank}";
        }

        return $"{SentenceIndex},{Pos},{Len}";
    }

    /// <summary>
    /// Reverses ToCommaString. The first three fields must parse as integers, or null is returned.
    /// Later fields are read only when present, and missing ones take the constructor defaults.
    /// </summary>
    public static WordLocation Parse(string commaString)
    {
        if (string.IsNullOrEmpty(commaString))
        {
            return null;
        }

        string[] parts = commaString.Split(',');
        if (parts.Length < 3)
        {
            return null;
        }

        if (!int.TryParse(parts[0], out int sentenceIndex))
        {
            return null;
        }

        if (!int.TryParse(parts[1], out int pos))
        {
            return null;
        }

        if (!int.TryParse(parts[2], out int len))
        {
            return null;
        }

        int? level = parts.Length >= 4 ? ParseInt(parts[3]) : null;
        string krank = parts.Length >= 5 ? parts[4] : null;
        string kitemId = parts.Length >= 6 ? parts[5] : null;
        string refId = parts.Length >= 7 ? parts[6] : null;
        bool due = parts.Length >= 8 && ParseBool(parts[7]);
        bool pn = parts.Length >= 9 && ParseBool(parts[8]);
        int freqRank = parts.Length >= 10 ? ParseInt(parts[9]) ?? 0 : 0;

        return new WordLocation(sentenceIndex, pos, len, level, krank, kitemId, refId, due, pn, freqRank);
    }

    /// <summary>
    /// Matching is case-insensitive. "true", "t", "yes", "y" and "1" give true, and anything else,
    /// including "null" and unparseable text, gives false.
    /// </summary>
    private static bool ParseBool(string val)
    {
        string trimmed = val.Trim().ToLowerInvariant();
        if (trimmed == "true" || trimmed == "t")
        {
            return true;
        }

        if (trimmed == "yes" || trimmed == "y")
        {
            return true;
        }

        if (trimmed == "1")
        {
            return true;
        }

        if (trimmed == "null")
        {
            return false; // Default for bool
        }

        bool.TryParse(trimmed, out bool parseResult);
        return parseResult;
    }

    /// <summary>
    /// Blank or "null" gives null, but non-numeric text such as "abc" gives 0, because TryParse
    /// leaves 0 on failure.
    /// </summary>
    private static int? ParseInt(string val)
    {
        string trimmed = val.Trim().ToLowerInvariant();
        if (trimmed == "null")
        {
            return null;
        }

        if (string.IsNullOrEmpty(trimmed))
        {
            return null;
        }

        int.TryParse(trimmed, out int parseResult);
        return parseResult;
    }
}
