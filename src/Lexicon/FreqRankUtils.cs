/*
 * Maps a frequency ratio to a rank from 0 to 7. A lower nonzero rank means a more frequent item,
 * and 0 means none.
 */
namespace IxvoNo.Lexicon;

public static class FreqRankUtils
{
    /// <param name="freqRatio">item frequency divided by max item frequency.</param>
    public static int FreqRatioToRank(double freqRatio)
    {
        // The tests run from the highest threshold down, so each later test only sees ratios below
        // the previous bound. For example, 0.0015 fails 0.01 and 0.002, then returns
        // FreqRankMedium1 (3).
        if (freqRatio >= 0.01)
            return FreqRankEntry;

        if (freqRatio >= 0.002 && freqRatio < 0.01)
            return FreqRankElementary;

        if (freqRatio >= 0.001 && freqRatio < 0.002)
            return FreqRankMedium1;

        if (freqRatio >= 0.0005 && freqRatio < 0.001)
            return FreqRankMedium2;

        if (freqRatio >= 0.0002 && freqRatio < 0.0005)
            return FreqRankAdvanced1;

        // Ratios that reach this test are already below 0.0002, so this rank covers 0.0001 up to
        // 0.0002.
        if (freqRatio >= 0.0001 && freqRatio < 0.002)
            return FreqRankAdvanced2;

        if (freqRatio > 0d && freqRatio < 0.0001)
            return FreqRankLow;

        // Zero, negative and NaN ratios fail every test and land here.
        return FreqRankNone;
    }

    public static readonly int FreqRankNone = 0;
    public static readonly int FreqRankEntry = 1;
    public static readonly int FreqRankElementary = 2;
    public static readonly int FreqRankMedium1 = 3;
    public static readonly int FreqRankMedium2 = 4;
    public static readonly int FreqRankAdvanced1 = 5;
    public static readonly int FreqRankAdvanced2 = 6;
    public static readonly int FreqRankLow = 7;
    /// <summary>
    /// Static initializers run in textual order, so FreqRankLow is already 7 here.
    /// </summary>
    public static readonly int MaxFreqRank = FreqRankLow;
}
