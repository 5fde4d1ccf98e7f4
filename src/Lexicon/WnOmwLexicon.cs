using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using IxvoNo.Common;
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Locale;
using IxvoNo.Omw;
using IxvoNo.WordNet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxvoNo.Lexicon;

public class WnOmwLexicon : WnLexicon, IWnOmwLexicon
{
  private readonly IFileStore _fileStore;
  private readonly ILoggerFactory _loggerFactory;

  public IReadOnlyList<string> OmwLexiconFilePaths { get; set; } = [];

  public WnOmwLexicon(IFileStore fileStore, IWnDbFactory wnDbFactory, IWordMorphFactory wordMorphFactory, ILoggerFactory? loggerFactory = null)
    : base(fileStore, wnDbFactory, wordMorphFactory)
  {
    _fileStore = fileStore;
    _loggerFactory = loggerFactory ?? NullLoggerFactory.Instance;
  }

  protected override List<WnSearch> Searches(string headword, string? langCode)
  {
    if (langCode != null && langCode.EqualsOrdinalIgnoreCase("eng"))
      return base.Searches(headword, langCode);

    var langCodes = langCode != null
      ? [langCode.ToLowerInvariant()]
      : DorvafenLocale.GuessAlpha3Codes(headword);

    var searches = SearchOmwLexicons(headword, langCodes);
    if (searches == null)
    {
      searches = [];
    }
    else
    {
      FillOmw(searches);
    }
    return searches;
  }

  private List<WnSearch>? SearchOmwLexicons(string searchString, string[] langCodes)
  {
    var result = new List<WnSearch>();
    var posFlgs = new List<PartOfSpeechFlag>([PartOfSpeechFlag.Noun, PartOfSpeechFlag.Verb, PartOfSpeechFlag.Adj, PartOfSpeechFlag.Adv]);
    using (var omwLexicons = new OmwLexiconGroup(_fileStore, _loggerFactory))
    {
      omwLexicons.Open(OmwLexiconFilePaths, langCodes);
      foreach (var pf in posFlgs)
      {
        var synsetOffsets = new List<int>();
        foreach (var omwLexicon in omwLexicons.Lexicons)
        {
          var lemmas = omwLexicon.LookupLemmas(searchString, pf);
          foreach (var lemma in lemmas)
          {
            if (!synsetOffsets.Contains(lemma.SynsetOffset))
              synsetOffsets.Add(lemma.SynsetOffset);
          }
        }

        if (synsetOffsets.Count > 0)
        {
          var search = new WnSearch(WnDb, searchString, PartOfSpeech.Of(pf), synsetOffsets);
          result.Add(search);
        }
      }

      return result;
    }
  }

  private void FillOmw(List<WnSearch> searches)
  {
    using var omwLexicons = new OmwLexiconGroup(_fileStore, _loggerFactory);
    omwLexicons.Open(OmwLexiconFilePaths);
    foreach (var search in searches)
    {
      foreach (var synset in search.SynSets)
      {
        foreach (var omwLexicon in omwLexicons.Lexicons)
        {
          if (omwLexicon.FromLangTag != "eng")
          {
            var key = omwLexicon.LexiconHeader.Name + "\t" + omwLexicon.LexiconHeader.SourceLangCode;
            synset.OmwItems[key] = omwLexicon.LookupSynsets(synset.Hereiam, synset.PartOfSpeech.Flag);
          }
        }
      }
    }
  }

#if !NO_LEXICON_FACTORY

  public new class Factory : WnLexicon.Factory
  {
    private readonly IWordMorphFactory _wordMorphFactory;

    public Factory(IServiceProvider ioC, IWordMorphFactory wordMorphFactory)
      : base(ioC.GetRequiredService<IFileStore>(), wordMorphFactory)
    {
      IoC = ioC;
      _wordMorphFactory = wordMorphFactory;
    }

    public IServiceProvider IoC { get; }

    string AssetPath => IoC.GetRequiredService<IFileStore>().AssetsFileSupportSeek
            ? "dorvafen-app-asset:///Lexicons"
            : "dorvafen-tmp-asset:///Lexicons";

    public override IRawLexicon<WnLexiconEntry> OpenLexicon(string uid, string lang, IEnumerable<string> userLangs)
    {
      if (string.IsNullOrEmpty(WnContext.DictDir))
        WnContext.DictDir = PathExt.Combine(AssetPath, "wordnet");

      var omwFilePaths = Enumerable.Empty<string>();
      var resolver = IoC.GetService<ILexiconFilePathResolver>();
      if (resolver != null)
      {
        omwFilePaths = resolver.GetOmwFilePaths();
      }

      return new WnOmwLexicon(IoC.GetRequiredService<IFileStore>(), new WnDbFactory(), _wordMorphFactory)
      {
        OmwLexiconFilePaths = [.. omwFilePaths],
      };
    }
  }
#endif
}
