using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using IxvoNo.Common;
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Locale;
using IxvoNo.Omw;
using IxvoNo.WordNet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon;

public class WnLexicon : ILiteralLexicon, IDisposable, IRawLexicon<WnLexiconEntry>
{
  private readonly IWordMorphFactory _wordMorphFactory;

  public string Title { get; set; } = string.Empty;

  public WnLexicon(IFileStore fileStore, IWnDbFactory wnDbFactory, IWordMorphFactory wordMorphFactory)
  {
    _wordMorphFactory = wordMorphFactory;
    if (WnContext.DictDir == null)
      throw new InvalidOperationException();

    WnDb = wnDbFactory.OpenWnDb(fileStore, WnContext.DictDir);
  }

  protected IWnDb WnDb { get; }

  public string ShortName => "WordNet";
  public string Name => "Princeton WordNet";
  public string FromLangTag => "en";
  public string ToLangTag => "en";

  public virtual HtmlResult LookupHtmlResult(string searchString, string? langCode = null)
  {
    if (string.IsNullOrWhiteSpace(searchString))
      return HtmlResult.Empty;

    var searches = Searches(searchString, langCode);

    var hw = searchString;
    foreach (var item in searches)
    {
      if (searchString.Equals(item.Word))
      {
        hw = searchString;
        break;
      }

      if (hw.Equals(searchString))
        hw = item.Word;
    }

    var formatter = new ResultFormatter
    {
      SearchString = searchString,
      WnSearches = searches,
    };

    return new HtmlResult.Builder()
    {
      HeadWord = hw,
      HtmlContent = formatter.GetHtml(),
    }.Build();
  }

  public TextResult LookupTextResult(string searchString, string? langCode = null)
  {
    if (string.IsNullOrWhiteSpace(searchString))
      return TextResult.Empty;

    throw new NotSupportedException();
  }

  public virtual void Dispose()
  {
    WnDb.DisposeIfDisposable();
  }

  public WnLexiconEntry Lookup(string searchString, string langCode)
  {
    if (searchString == null || string.IsNullOrEmpty(searchString))
      return new WnLexiconEntry();

    var searches = Searches(searchString, langCode);
    var word = searchString;
    if (searches.Count == 0)
    {
      using var wordMorph = _wordMorphFactory.Create("eng");
      searches = [.. LookupMorph(searchString, langCode, wordMorph, out word)];
    }

    var hw = GetHw(word, searches);
    return ToLexiconEntry(hw, searches);
  }

  private string GetHw(string searchString, IEnumerable<WnSearch> searches)
  {
    var hw = string.Empty;
    foreach (var item in searches)
    {
      var hwp = item.Lexemes.Keys.Select(t => t.Word).FirstOrDefault(t => t.EqualsOrdinalIgnoreCase(searchString));
      if (string.IsNullOrEmpty(hw))
        hw = hwp;

      if (searchString.Equals(hwp))
        break;
    }
    if (string.IsNullOrEmpty(hw))
      hw = searchString;
    return hw;
  }

  private IEnumerable<WnSearch> LookupMorph(string lw, string langCode, IWordMorph? wordMorph, out string word)
  {
    word = lw;
    if (wordMorph == null)
    {
      return [];
    }

    var result = new List<WnSearch>();
    var outWord = word; 
    wordMorph.Trim(lw, w =>
    {
      var found = TrySearch(w, false, out var e);
      result = [.. e];
      outWord = w;
      return found;
    });

    if (result.Count > 0)
    {
      word = outWord;
      return result;
    }

    var q = lw.TrimNonWordChars();
    foreach (var pos in PartOfSpeech.PartOfSpeeches.Values)
    {
      wordMorph.FindLemma(q, pos, (w, a) =>
      {
        var found = TrySearch(w, true, out var e);
        result = [.. e];
        outWord = w;
        return found;
      });

      if (result.Count > 0)
      {
        word = outWord;
        return result;
      }
    }

    return result;

    bool TrySearch(string w, bool excludePn, out IEnumerable<WnSearch> e)
    {
      var found = Searches(w, langCode);
      if (excludePn && found.Count > 0)
      {
        e = [];
        var hw = GetHw(w, found);
        if (string.IsNullOrEmpty(hw))
          return false;

        if (char.IsUpper(hw[0]))
          return false;
      }

      e = found;
      return found.Count > 0;
    }
  }

  private WnLexiconEntry ToLexiconEntry(string? hw, List<WnSearch> searches)
  {
    var result = new WnLexiconEntry
    {
      Hw = hw ?? string.Empty
    };

    foreach (var s in searches)
    {
      var posEntry = new WnLexiconPosEntry { Pos = s.PartOfSpeech?.Name };

      foreach (var synset in s.SynSets)
      {
        var synsetEntry = new WnLexiconSynsetEntry();

        foreach (var w in synset.Words)
        {
          synsetEntry.Words.Add(w.Word?.Replace('_', ' ') ?? string.Empty);
        }

        ParseDefString(synset.Defination, out var definition, out var examples);
        synsetEntry.Definition = definition;
        synsetEntry.Examples.AddRange(examples);

        foreach (var lang in synset.OmwItems.Keys)
        {
          var omwEntry = new WnLexiconSynsetEntry();
          foreach (var ci in synset.OmwItems[lang])
          {
            if (ci.Attribute == OmwItemAttribute.Lemma)
            {
              omwEntry.Words.Add(ci.Content);
            }
            else if (ci.Attribute == OmwItemAttribute.Defination)
            {
              omwEntry.Definition += ci.Content + "\n";
            }
            else if (ci.Attribute == OmwItemAttribute.Example)
            {
              omwEntry.Examples.Add(ci.Content);
            }
          }
          if (omwEntry.Words.Count != 0 || !string.IsNullOrEmpty(omwEntry.Definition) || omwEntry.Examples.Count != 0)
          {
            synsetEntry.OmwEntries.Add(lang, omwEntry);
          }
        }

        posEntry.SynsetEntries.Add(synsetEntry);
      }

      result.PosEntries.Add(posEntry);
    }

    return result;
  }

  private void ParseDefString(string defString, out string definition, out List<string> examples)
  {
    if (string.IsNullOrEmpty(defString))
    {
      definition = string.Empty;
      examples = [];
      return;
    }

    defString = defString.Replace("; \"", "\t");
    var a = defString.Split('\t');
    if (a.Length < 2)
    {
      definition = defString;
      examples = [];
      return;
    }
    definition = a[0];
    examples = [];
    for (var i = 1; i < a.Length; i++)
    {
      examples.Add(a[i].Trim(' ', '"', ';'));
    }
  }

  protected virtual List<WnSearch> Searches(string headword, string? langCode)
  {
    if (langCode != null && !langCode.EqualsOrdinalIgnoreCase("eng"))
    {
      return [];
    }

    return GetWnOverviewSeaches(headword, WnDb, out _);
  }

  private List<WnSearch> GetWnOverviewSeaches(string searchString, IWnDb wnDb, out IDictionary<PartOfSpeechFlag, SearchSet> searchSets)
  {
    var result = new List<WnSearch>();
    searchSets = new Dictionary<PartOfSpeechFlag, SearchSet>();
    var wn = new Wn(wnDb);
    SearchSet nounSs = null;
    var resn = true;
    wn.OverviewFor(searchString, "noun", ref resn, ref nounSs, result);
    if (resn)
      searchSets[PartOfSpeechFlag.Noun] = nounSs;

    SearchSet verbSs = null;
    var resv = true;
    wn.OverviewFor(searchString, "verb", ref resv, ref verbSs, result);
    if (resv)
      searchSets[PartOfSpeechFlag.Verb] = verbSs;

    SearchSet adjSs = null;
    var resa = true;
    wn.OverviewFor(searchString, "adj", ref resa, ref adjSs, result);
    if (resa)
      searchSets[PartOfSpeechFlag.Adj] = adjSs;

    SearchSet advSs = null;
    var resd = true;
    wn.OverviewFor(searchString, "adv", ref resd, ref advSs, result);
    if (resd)
      searchSets[PartOfSpeechFlag.Adv] = advSs;

    return result;
  }

#if !NO_LEXICON_FACTORY

  public class Factory : IRawLexiconFactory<WnLexiconEntry>
  {
    private readonly IFileStore _fileStore;
    private readonly IWordMorphFactory _wordMorphFactory;

    public Factory(IFileStore fileStore, IWordMorphFactory wordMorphFactory)
    {
      _fileStore = fileStore;
      _wordMorphFactory = wordMorphFactory;
    }

    public virtual IRawLexicon<WnLexiconEntry> OpenLexicon(string uid, string lang, IEnumerable<string> userLangs)
    {
      if (string.IsNullOrEmpty(WnContext.DictDir))
        WnContext.DictDir = Path.Combine("lexicons", "wordnet");
      return new WnLexicon(_fileStore, new WnDbFactory(), _wordMorphFactory);
    }
  }

#endif
}

public class WnLexiconEntry
{
  [JsonPropertyName("hw")]
  public string Hw { get; set; } = string.Empty;

  [JsonPropertyName("posEntries")]
  public List<WnLexiconPosEntry> PosEntries { get; set; } = [];
}

public class WnLexiconPosEntry
{
  [JsonPropertyName("pos")]
  public string? Pos { get; set; }

  [JsonPropertyName("synsetEntries")]
  public List<WnLexiconSynsetEntry> SynsetEntries { get; set; } = [];
}

public class WnLexiconSynsetEntry
{
  [JsonPropertyName("definition")]
  public string? Definition { get; set; } // contains definitions delimited by '\n'

  [JsonPropertyName("words")]
  public List<string> Words { get; set; } = [];

  [JsonPropertyName("examples")]
  public List<string> Examples { get; set; } = [];

  /// <summary>
  /// key is the lexicon name and its source language code, separated by a tab.
  /// </summary>
  [JsonPropertyName("omwEntries")]
  public Dictionary<string, WnLexiconSynsetEntry> OmwEntries { get; set; } = [];
}
