// Stands in for the phonetic encoder's short double metaphone (namespace IxvoNo.Metaphone), written
// from its one caller, SoundLikeGrep: computeKeys keys an English spelling by its sound, and the keys
// are read back as ushorts. Own compact rules: silent letters (KN, GN, PN, WR, PS at the start, MB at
// the end, GH before a consonant, W and H before a consonant), PH and V as F, C as K or S, soft G as
// J, TH, SH, CH, doubled letters once, vowels only as the first letter. The first four sounds, one of
// 15 symbols each, fill four bits each.

using System.Text;

namespace IxvoNo.Metaphone;

/// <summary>
/// Computes the primary phonetic key of a word; words spelled differently but sounding alike
/// share a key.
/// </summary>
public class ShortDoubleMetaphone
{
    // A symbol's code is its index + 1; 0 means no sound. A: a vowel as first letter; H: a sounded
    // H, W or Y; X: SH or CH; 0: TH.
    private const string Symbols = "ABFHJKLMNPRSTX0";

    /// <summary>The primary key of the last word given to <see cref="computeKeys"/>.</summary>
    public ushort PrimaryShortKey { get; private set; }

    /// <summary>Computes the key of word; letters other than A-Z are ignored.</summary>
    public void computeKeys(string word)
    {
        var w = new string(word.ToUpperInvariant().Where(ch => ch is >= 'A' and <= 'Z').ToArray());
        var primary = new StringBuilder();
        var start = w.Length > 1 && w[..2] is "KN" or "GN" or "PN" or "WR" or "PS" ? 1 : 0;

        for (var i = start; i < w.Length; i++)
        {
            var c = w[i];
            var next = At(w, i + 1);
            if (c == next && c != 'C' && !IsVowel(w, i)) continue;

            string p;
            switch (c)
            {
                case var _ when IsVowel(w, i): p = i == 0 ? "A" : ""; break;
                case 'B': p = i == w.Length - 1 && At(w, i - 1) == 'M' ? "" : "B"; break;
                case 'C' when next == 'H': p = "X"; i++; break;
                case 'C': p = "EIY".Contains(next) ? At(w, i - 1) == 'S' ? "" : "S" : "K"; break;
                case 'D' when next == 'G' && "EIY".Contains(At(w, i + 2)): p = "J"; i++; break;
                case 'G' when next == 'H':
                    i++;
                    if (i == 1 || IsVowel(w, i + 1)) p = "K";
                    else p = "";
                    break;
                case 'G' when next == 'N' && (i + 2 == w.Length || w[(i + 2)..] == "ED"): p = ""; break;
                case 'G': p = "EIY".Contains(next) ? "J" : "K"; break;
                case 'H' or 'W': p = IsVowel(w, i + 1) ? "H" : ""; break;
                case 'K': p = At(w, i - 1) == 'C' ? "" : "K"; break;
                case 'P' when next == 'H': p = "F"; i++; break;
                case 'S' or 'T' when next == 'I' && "AO".Contains(At(w, i + 2)): p = "X"; break;
                case 'S' when next == 'H': p = "X"; i++; break;
                case 'T' when next == 'H': p = "0"; i++; break;
                case 'T' when next == 'C' && At(w, i + 2) == 'H': p = ""; break;
                case 'D' or 'T': p = "T"; break;
                case 'Q': p = "K"; break;
                case 'V': p = "F"; break;
                case 'X': p = i == 0 ? "S" : "KS"; break;
                case 'Y': p = "H"; break;
                case 'Z': p = "S"; break;
                default: p = c.ToString(); break;
            }

            primary.Append(p);
        }

        PrimaryShortKey = Pack(primary.ToString());
    }

    private static char At(string w, int i) => i >= 0 && i < w.Length ? w[i] : '\0';

    // Y is a vowel unless a vowel follows it.
    private static bool IsVowel(string w, int i) =>
        "AEIOU".Contains(At(w, i)) || At(w, i) == 'Y' && !"AEIOU".Contains(At(w, i + 1));

    private static ushort Pack(string code)
    {
        var key = 0;
        foreach (var symbol in code.Take(4))
        {
            key = key << 4 | Symbols.IndexOf(symbol) + 1;
        }

        return (ushort)key;
    }
}
