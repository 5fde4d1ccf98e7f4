/*
 * Extends the string lexicon reader with a lookup that falls back on word morphology. Lookup first
 * tries the input as given. If that finds nothing, it creates an English word morph, tries each
 * trimmed candidate the morph offers, and then tries lemmas of the input with non-word characters
 * removed for every part of speech. In the lemma pass it rejects matches whose head word starts
 * with a capital letter. The result is copied into a WebsterLexiconEntry, and FormatHtml wraps
 * HTML results in a full document with an embedded stylesheet.
 */
using System.Text.Json.Serialization;
using IxvoNo.Common;
using IxvoNo.Internal;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Extensions;
using IxvoNo.WordNet;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon
{
  public interface IWebsterLexiconReader : ILexiconReader
  {
    WebsterLexiconEntry Lookup(string searchString, string langCode = null);
  }
}

namespace IxvoNo.Lexicon
{
  public class WebsterLexiconReader : TextLexiconReader, IWebsterLexiconReader, IRawLexicon<WebsterLexiconEntry>
  {
    public WebsterLexiconReader(IFileStore fileStore, IWordMorphFactory wordMorphFactory, ILogger<WebsterLexiconReader> logger)
      : base(fileStore, logger)
    {
      _wordMorphFactory = wordMorphFactory;
    }

    /// <summary>
    /// A null or empty search yields an empty first result, and the morph pass then runs on an
    /// empty string.
    /// </summary>
    public WebsterLexiconEntry Lookup(string searchString, string langCode = null)
    {
      TextResult textResult = LookupTextResult(searchString, langCode);

      if (textResult.IsEmpty())
      {
        // The word morph is created for each fallback lookup and disposed once it finishes.
        using (IWordMorph wordMorph = _wordMorphFactory.Create("eng"))
          textResult = LookupMorph(searchString ?? string.Empty, langCode, wordMorph);
      }

      WebsterLexiconEntry ent = new WebsterLexiconEntry() { Hw = textResult.HeadWord };
      ent.Definitions.AddRange(textResult.Definitions);
      return ent;
    }

    private TextResult LookupMorph(string lw, string langCode, IWordMorph wordMorph)
    {
      if (wordMorph == null) 
        return TextResult.Empty;

      TextResult textResult = TextResult.Empty;

      // Each candidate passed to the callback overwrites textResult, so afterwards it holds the
      // result of the last candidate tried.
      wordMorph.Trim(lw, s => TryLookupText(s, false, out textResult));

      if (!textResult.IsEmpty())
        return textResult;

      string lw2 = lw.TrimNonWordChars();
      // Parts of speech are tried in dictionary order, and the first one that gives a result wins.
      foreach (PartOfSpeech pos in PartOfSpeech.PartOfSpeeches.Values)
      {
        // Example: if a lemma matches an entry whose head word starts with a capital letter,
        // TryLookupText empties the result and the search moves on.
        wordMorph.FindLemma(lw2, pos, (w, t) => TryLookupText(w, true, out textResult));

        if (!textResult.IsEmpty())
          return textResult;
      }

      return TextResult.Empty;

      //local methods ---------------------------
      bool TryLookupText(string w, bool excludePn, out TextResult tr)
      {
        tr = LookupTextResult(w, langCode);
        if (excludePn && !tr.IsEmpty())
        {
          // Applied only when excludePn is true, which is the case in the lemma pass.
          if (!string.IsNullOrEmpty(tr.HeadWord) && char.IsUpper(tr.HeadWord[0]))
          {
            tr = TextResult.Empty;
            return false;
          }
        }

        return !tr.IsEmpty();
      }
    }

    /// <summary>
    /// Turns the wrapped entry HTML into a complete document with the stylesheet inline.
    /// </summary>
    protected override string FormatHtml(string html)
    {
      return $"<html><head><style>{css}</style></head><body>{html}</body></html>";
    }

    private readonly IWordMorphFactory _wordMorphFactory;

    /// <summary>
    /// Stylesheet embedded by FormatHtml. Its selectors target element names such as hw, pos, q and
    /// sn inside entry HTML.
    /// </summary>
    private static readonly string css =
    @"
* { 
  font-family: Times, Bookerly, Georgia serif; 
  font-size: 12pt;
  line-height: 1.2;
}

div {
  display: inline;
}

div.entry {
  display: block;
  margin-top: 12pt;
  margin-bottom: 24pt;
}

hw {
  font-family: Helvetica, Arial, sans-serif;
  font-size: 134%;
  font-weight: bold;
  color: maroon;
  margin-bottom: -3px;
  display: inline;
  line-height: 0.85;
}

pos {
  opacity: .5;
}

pr {
  opacity: .5;
}

frac {
  font-size: 80%;
}

mark {
  font-family: Arial, Helvetica, sans-serif;
  background-color: rgba(0, 0, 0, 0);
  color: red;
  opacity: .5;
  font-size: 80%;
}

syn, usage {
  display: block;
}

er, decf, adjf, plw, singw {
  font-variant: small-caps;
}

exp {
  font-size: 80%;
}

col {
  font-size: 90%;
  font-weight: 600;
}

cs {
  display: block;
  line-height: 1;
  margin-top: 12pt;
  margin-bottom: 12pt;
}

cd {
  font-size: 95%;
  word-spacing: -0.5px;
}

rj {
  text-align: right;
}

q + rj {
  display: block;

}

qau:before, au:before {
  content: ""– "";
}

*+hw:before {
  content: ""\A\A"";
  white-space:pre;
}

q+hw:before {
  content: ""\A"";
  white-space:pre;
  line-height: 0;
}

sn:before, sd:before, note:before, def + cs:before {
  content: ""\A"";
  white-space:pre;
}

q + sn:before, cs sd:before, q + sd:before, def sn:before, def sd:before  {
  content:"""";
  white-space:initial;
}

au, qau {
  font-size: 90%;
}

xex, it, title, stype, part, parts, membof, member,
members, corr, qperson, prod, prodmac, stage, stageof,
inv, methodfor, examp, stage, unit, uses, usedby, perf,
recipr, sig, wns, .w16ns, abbr, altname, altnpluf, ets,
etsep, ex, pos, qau, qex, sd, ship, source, pluf,
uex, isa, mathex, ratio, singf, xlati, tran, tr,
iref, figref, ptcl, mark, fld  {
  font-style: italic;
}

q {
  font-size: 86%;
  line-height: 1.3;
  margin: 5px 15px 5px 35px;
  display: block;
}

sn {
  font-weight:bold;
  font-size: 120%;
  opacity: .5;
}

adjf, conj, decf, er, plw, singw, u, plw {
  font-family: 'GentiumSMCP';
}
";
  }
}  
