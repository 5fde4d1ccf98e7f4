/*
 * Converts an IPAdic part-of-speech feature string into a universal tag, reading only its first
 * two comma-separated fields. Map splits the string, MapPos decides nouns and particles by their
 * subtype, and every other primary category goes to MapPrimaryPos, which ignores the subtype.
 */
namespace IxvoNo.Catalyst.Models.Base;

using IxvoNo.Catalyst.Base;

/// <summary>
/// Maps Japanese POS tags (IPAdic format) to universal POS tags.
/// </summary>
public static class JapanesePosMapper
{
    /// <summary>
    /// Maps an IPAdic POS string (comma-separated) to a universal <see cref="PartOfSpeech"/>.
    /// </summary>
    /// <param name="feature">The full IPAdic POS string, e.g. "名詞,一般,*,*,*,*".</param>
    /// <returns>The corresponding universal POS tag.</returns>
    public static PartOfSpeech Map(string feature)
    {
        if (string.IsNullOrEmpty(feature))
        {
            return PartOfSpeech.X;
        }

        var commaIndex = feature.IndexOf(',');
        if (commaIndex < 0)
        {
            // With no comma, the whole string is the primary field and skips MapPos, so a bare
            // noun or particle category here maps to X.
            return MapPrimaryPos(feature.AsSpan());
        }

        var primary = feature.AsSpan(0, commaIndex);
        var rest = feature.AsSpan(commaIndex + 1);
        var secondEnd = rest.IndexOf(',');
        // Secondary runs to the next comma or to the end, e.g. "名詞,数,*,*" gives primary 名詞 and
        // secondary 数, which MapPos turns into NUM.
        var secondary = secondEnd >= 0 ? rest[..secondEnd] : rest;

        return MapPos(primary, secondary);
    }

    private static PartOfSpeech MapPos(ReadOnlySpan<char> primary, ReadOnlySpan<char> secondary)
    {
        if (primary.SequenceEqual("名詞".AsSpan()))
        {
            if (secondary.SequenceEqual("固有名詞".AsSpan())) return PartOfSpeech.PROPN;
            if (secondary.SequenceEqual("数".AsSpan())) return PartOfSpeech.NUM;
            if (secondary.SequenceEqual("代名詞".AsSpan())) return PartOfSpeech.PRON;
            // Any noun subtype other than the three above, including an empty one, maps to NOUN.
            return PartOfSpeech.NOUN;
        }

        if (primary.SequenceEqual("助詞".AsSpan()))
        {
            if (secondary.SequenceEqual("格助詞".AsSpan())) return PartOfSpeech.ADP;
            if (secondary.SequenceEqual("接続助詞".AsSpan())) return PartOfSpeech.SCONJ;
            // Particle subtypes other than case and conjunctive particles map to PART.
            return PartOfSpeech.PART;
        }

        return MapPrimaryPos(primary);
    }

    private static PartOfSpeech MapPrimaryPos(ReadOnlySpan<char> primary)
    {
        if (primary.SequenceEqual("動詞".AsSpan())) return PartOfSpeech.VERB;
        if (primary.SequenceEqual("形容詞".AsSpan())) return PartOfSpeech.ADJ;
        if (primary.SequenceEqual("副詞".AsSpan())) return PartOfSpeech.ADV;
        if (primary.SequenceEqual("連体詞".AsSpan())) return PartOfSpeech.DET;
        if (primary.SequenceEqual("接続詞".AsSpan())) return PartOfSpeech.CCONJ;
        if (primary.SequenceEqual("感動詞".AsSpan())) return PartOfSpeech.INTJ;
        if (primary.SequenceEqual("助動詞".AsSpan())) return PartOfSpeech.AUX;
        if (primary.SequenceEqual("記号".AsSpan())) return PartOfSpeech.PUNCT;
        // Fillers share INTJ with interjections.
        if (primary.SequenceEqual("フィラー".AsSpan())) return PartOfSpeech.INTJ;
        // Unknown categories map to X.
        return PartOfSpeech.X;
    }
}
