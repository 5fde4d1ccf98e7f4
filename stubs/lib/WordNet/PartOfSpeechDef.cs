// Stands in for the WordNet engine's part-of-speech codes (namespace IxvoNo.WordNet): the one-byte
// codes OMW files store for the WordNet letters. Written from the callers.

namespace IxvoNo.WordNet;

/// <summary>
/// Converts between WordNet part-of-speech letters, one-byte codes and flags. The code is the
/// flag's value (0 is invalid); a satellite ('s') shares the adjective's code, so its synsets are
/// found by the adjective flag.
/// </summary>
public static class PartOfSpeechDef
{
    private const string Letters = "\0nvar";

    /// <summary>The code of a letter n, v, a, s or r; 0 for any other.</summary>
    public static byte CharToByte(char c) => c == 's' ? (byte)PartOfSpeechFlag.Adj : (byte)Math.Max(0, Letters.IndexOf(c));

    /// <summary>The letter of a code; '\0' for an invalid one.</summary>
    public static char ByteToChar(byte b) => b < Letters.Length ? Letters[b] : '\0';

    public static PartOfSpeechFlag ByteToFlag(byte b) => b < Letters.Length ? (PartOfSpeechFlag)b : PartOfSpeechFlag.Unknown;

    public static byte FlagToByte(PartOfSpeechFlag flag) => (byte)flag;
}
