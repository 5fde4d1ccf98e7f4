// Stands in for the WordNet engine's searches (namespace IxvoNo.WordNet): the overview of a word
// (its synsets, their words and glosses) read from the index and data files. Written from the callers.

using System.Net;
using System.Text;
using IxvoNo.Omw;

namespace IxvoNo.WordNet;

/// <summary>Searches a WordNet database.</summary>
public class Wn
{
    private readonly WnDb _db;

    public Wn(IWnDb db)
    {
        _db = (WnDb)db;
    }

    /// <summary>
    /// Looks the word up in the index of the part of speech ("noun", "verb", "adj", "adv"). When
    /// found, adds its overview to <paramref name="list"/> and gives a search set in
    /// <paramref name="ss"/>; <paramref name="found"/> tells whether it was found.
    /// </summary>
    public void OverviewFor(string word, string pos, ref bool found, ref SearchSet ss, List<WnSearch> list)
    {
        var partOfSpeech = PartOfSpeech.Of(pos);
        var line = partOfSpeech == null ? null
            : _db.GetIndexLine(word.Trim().ToLowerInvariant().Replace(' ', '_'), partOfSpeech);
        found = line != null;
        if (line == null) return;

        // lemma pos synset_cnt p_cnt [ptr_symbol...] sense_cnt tagsense_cnt synset_offset...
        var fields = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var synsetCount = int.Parse(fields[2]);
        var pointerCount = int.Parse(fields[3]);
        ss = new SearchSet();
        var offsets = fields.Skip(6 + pointerCount).Take(synsetCount).Select(int.Parse).ToList();
        list.Add(new WnSearch(_db, fields[0].Replace('_', ' '), partOfSpeech, offsets));
    }
}

/// <summary>The searches found for a word in one part of speech; its callers keep it without reading it.</summary>
public class SearchSet
{
}

/// <summary>The synsets of a word in one part of speech.</summary>
public class WnSearch
{
    /// <summary>Reads the synsets at the byte offsets of the part of speech's data file.</summary>
    public WnSearch(IWnDb db, string word, PartOfSpeech partOfSpeech, List<int> offsets)
    {
        Word = word;
        PartOfSpeech = partOfSpeech;
        foreach (var offset in offsets)
        {
            var line = ((WnDb)db).GetDataLine(offset, partOfSpeech);
            if (line == null) continue;
            var synSet = new SynSet(line);
            SynSets.Add(synSet);
            foreach (var lexeme in synSet.Words)
                Lexemes[lexeme] = Lexemes.GetValueOrDefault(lexeme) + 1;
        }
    }

    public string Word { get; }

    public PartOfSpeech PartOfSpeech { get; }

    public List<SynSet> SynSets { get; } = [];

    /// <summary>The words of the synsets, each with the number of synsets holding it.</summary>
    public Dictionary<Lexeme, int> Lexemes { get; } = [];
}

/// <summary>A word of a synset, as written in the data file ('_' for spaces).</summary>
public record Lexeme(string Word);

/// <summary>A synset read from its data line.</summary>
public class SynSet
{
    /// <summary>
    /// Parses "offset lex_filenum ss_type w_cnt word lex_id [word lex_id...] p_cnt [ptr...] | gloss".
    /// </summary>
    public SynSet(string dataLine)
    {
        var bar = dataLine.IndexOf(" | ", StringComparison.Ordinal);
        var fields = (bar < 0 ? dataLine : dataLine[..bar]).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Hereiam = int.Parse(fields[0]);
        PartOfSpeech = PartOfSpeech.Of(fields[2]);
        var wordCount = Convert.ToInt32(fields[3], 16);
        for (var i = 0; i < wordCount; i++)
        {
            // Adjectives may carry a syntactic marker, e.g. "galore(ip)".
            var word = fields[4 + 2 * i];
            var marker = word.IndexOf('(');
            Words.Add(new Lexeme(marker > 0 ? word[..marker] : word));
        }
        Defination = bar < 0 ? string.Empty : dataLine[(bar + 3)..].Trim();
    }

    /// <summary>The synset's byte offset in its data file.</summary>
    public int Hereiam { get; }

    public PartOfSpeech PartOfSpeech { get; }

    public List<Lexeme> Words { get; } = [];

    /// <summary>The gloss: definitions, then quoted examples, separated by "; ".</summary>
    public string Defination { get; }

    /// <summary>Texts of this synset in other languages, by lexicon name and language.</summary>
    public Dictionary<string, IReadOnlyList<OmwSynsetContent>> OmwItems { get; } = [];
}

/// <summary>Renders WordNet overviews as HTML.</summary>
public class ResultFormatter
{
    public string SearchString { get; set; }

    public List<WnSearch> WnSearches { get; set; } = [];

    /// <summary>For each part of speech a heading and the numbered synsets: words, then gloss.</summary>
    public string GetHtml()
    {
        var sb = new StringBuilder();
        foreach (var search in WnSearches)
        {
            var count = search.SynSets.Count;
            sb.Append($"<h3>The {search.PartOfSpeech.Name} <b>{WebUtility.HtmlEncode(SearchString)}</b> has {count} sense{(count == 1 ? "" : "s")}</h3><ol>");
            foreach (var synSet in search.SynSets)
            {
                var words = string.Join(", ", synSet.Words.Select(w => w.Word.Replace('_', ' ')));
                sb.Append($"<li><b>{WebUtility.HtmlEncode(words)}</b> ({WebUtility.HtmlEncode(synSet.Defination)})</li>");
            }
            sb.Append("</ol>");
        }
        return sb.ToString();
    }
}
