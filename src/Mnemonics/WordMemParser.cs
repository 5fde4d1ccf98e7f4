/*
 * Turns line-oriented JSON text, one small object per line, into fields of a WordMem. Each
 * accepted line is read as a string-to-string map, and its keys are matched against a fixed set
 * while unknown keys are ignored. The same parser can take one streamed line at a time or a whole
 * stored response.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Mnemonics;

public class WordMemParser
{
    private readonly ILogger _logger;
    
    public WordMemParser(ILogger<WordMemParser> logger)
    {
        _logger = logger;
    }
    
    /// <summary>
    ///     Parse jsonl text into WordMnemonics
    /// </summary>
    public WordMem Parse(string s, WordMem wordMem)
    {
        // Updates go to the result of wordMem.Clone(), which is what gets returned; callers pass
        // the previous result back in to keep adding fields across calls.
        var wm = wordMem.Clone();
        
        // Trimming also strips a trailing '\r', so CRLF text gives the same lines.
        var lines = s.Split('\n').Select(x=>x.Trim());
        foreach (var line in lines)
        {
            // Markdown fence lines such as ```json hold no data and are skipped without logging.
            if (line.StartsWith("```")) continue;

            // A valid jsonl text
            if(!line.StartsWith('{') || !line.EndsWith('}'))
            {
                _logger.LogDebug("Invalid line '{Line}', discarded", line);
                continue;
            }

            // Every value must be a JSON string for deserialization into Dictionary<string,
            // string> to succeed.
            var v = JsonSerializer.Deserialize<Dictionary<string, string>>(line);

            foreach (var kvp in v!)
            {
                // Scalar keys overwrite earlier values, so a repeated key keeps the last one.
                if (kvp.Key == "word")
                    wm.Word = kvp.Value;
                else if (kvp.Key == "lemma")
                    wm.Lemma = kvp.Value;
                else if (kvp.Key == "pos")
                    wm.PartOfSpeech = kvp.Value;
                else if (kvp.Key == "ipa")
                    wm.PhoneticIpa = kvp.Value;
                else if (kvp.Key == "short_meaning")
                    wm.ShortMeaning = kvp.Value;
                else if (kvp.Key == "meaning")
                    wm.Meaning = Lexicon.BilingualText.Parse(kvp.Value);
                else if (kvp.Key == "origin")
                    wm.Origin = Lexicon.BilingualText.Parse(kvp.Value);
                else if (kvp.Key == "sample")
                    wm.Sample = Lexicon.BilingualText.Parse(kvp.Value);
                else if (kvp.Key == "mnemonics_sound")
                    (wm.Mnemonics ??= new Mnemonics()).Sound = kvp.Value;
                else if (kvp.Key == "mnemonics_struct")
                    (wm.Mnemonics ??= new Mnemonics()).Structure = kvp.Value;
                else if (kvp.Key == "mnemonics_story")
                    (wm.Mnemonics ??= new Mnemonics()).MentalStory = kvp.Value;
                else if (kvp.Key == "similar")
                {
                    // Items are appended, not replaced: "a, b" adds WordItems "a" and "b", and a
                    // repeated similar line adds its items again.
                    var similarWords = kvp.Value.Split(',');
                    foreach (var similarWord in similarWords)
                    {
                         wm.SimilarWords.Add(new WordItem{Word = similarWord.Trim()});
                    }
                }
            }
        }
        
        return wm;
    }
}
