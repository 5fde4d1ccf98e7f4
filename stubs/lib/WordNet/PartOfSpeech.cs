// Stands in for the WordNet engine's parts of speech (namespace IxvoNo.WordNet). Written from the
// callers: the four WordNet parts of speech, the adjective satellite, and an unknown one.

namespace IxvoNo.WordNet;

/// <summary>The parts of speech of WordNet.</summary>
public enum PartOfSpeechFlag
{
    Unknown,
    Noun,
    Verb,
    Adj,
    Adv
}

/// <summary>
/// A WordNet part of speech: its name (also the suffix of its index.* and data.* files), flag and id.
/// </summary>
public class PartOfSpeech
{
    private static readonly PartOfSpeech Satellite = new("adj", PartOfSpeechFlag.Adj, 2, "SATELLITE");
    private static readonly PartOfSpeech UnknownPos = new("unknown", PartOfSpeechFlag.Unknown, -1, "UNKNOWN");

    /// <summary>Noun, verb, adj and adv by name.</summary>
    public static Dictionary<string, PartOfSpeech> PartOfSpeeches { get; } = new()
    {
        ["noun"] = new("noun", PartOfSpeechFlag.Noun, 0, "NOUN"),
        ["verb"] = new("verb", PartOfSpeechFlag.Verb, 1, "VERB"),
        ["adj"] = new("adj", PartOfSpeechFlag.Adj, 2, "ADJ"),
        ["adv"] = new("adv", PartOfSpeechFlag.Adv, 3, "ADV"),
    };

    private PartOfSpeech(string name, PartOfSpeechFlag flag, int id, string posClass)
    {
        Name = name;
        Flag = flag;
        Id = id;
        PosClass = posClass;
    }

    public string Name { get; }

    public PartOfSpeechFlag Flag { get; }

    /// <summary>0 noun, 1 verb, 2 adjective (satellites too), 3 adverb; -1 unknown.</summary>
    public int Id { get; }

    /// <summary>"SATELLITE" for adjective satellites, else the name in capitals.</summary>
    public string PosClass { get; }

    /// <summary>
    /// The part of speech named "noun", "verb", "adj", "adv", or by its WordNet letter
    /// (n, v, a, s, r); null for any other string.
    /// </summary>
    public static PartOfSpeech? Of(string pos)
    {
        switch (pos)
        {
            case "n": return PartOfSpeeches["noun"];
            case "v": return PartOfSpeeches["verb"];
            case "a": return PartOfSpeeches["adj"];
            case "s": return Satellite;
            case "r": return PartOfSpeeches["adv"];
        }
        return pos != null && PartOfSpeeches.TryGetValue(pos, out var result) ? result : null;
    }

    /// <summary>The part of speech of the flag; Unknown gives one whose flag is Unknown.</summary>
    public static PartOfSpeech Of(PartOfSpeechFlag flag)
    {
        return PartOfSpeeches.Values.FirstOrDefault(p => p.Flag == flag) ?? UnknownPos;
    }
}
