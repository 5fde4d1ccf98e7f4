using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace IxvoNo.Internal.Locale;

/// <summary>
/// Language entry
/// </summary>
internal class LangTableEntry
{
  /// <summary>
  /// Empty lang table entry
  /// </summary>
  public static readonly LangTableEntry Empty = new(string.Empty, []);

  /// <summary>
  /// Constructor
  /// </summary>
  /// <param name="langCode"></param>
  /// <param name="langNames"></param>
  [JsonConstructor]
  public LangTableEntry(string langCode, Dictionary<string, string> langNames)
  {
    LangCode = langCode;
    LangNames = langNames;
  }

  /// <summary>
  /// Language code
  /// </summary>
  [JsonPropertyName("lang")]
  public string LangCode { get; set; }

  /// <summary>
  /// Default region
  /// </summary>
  [JsonPropertyName("region")]
  public string DefaultRegion { get; set; }

  /// <summary>
  /// Language name dictionary
  /// </summary>
  [JsonPropertyName("name")]
  public Dictionary<string, string> LangNames { get; set; }
}

/// <summary>
/// Language tag
/// </summary>
public class LangTag
{
  /// <summary>
  /// Language code
  /// </summary>
  public string LangCode { get; set; }

  /// <summary>
  /// Script
  /// </summary>
  public string Script { get; set; }

  /// <summary>
  /// Region
  /// </summary>
  public string Region { get; set; }

  /// <summary>
  /// Variants
  /// </summary>
  public string[] Variants { get; set; } = [];

  /// <summary>
  /// Normalize
  /// </summary>
  public LangTag Normalize()
  {
    // Empty script or region becomes null. Variants must not be null, because Select is called on
    // them.
    return new LangTag {
        LangCode = LangCode?.ToLowerInvariant(),
        Script = string.IsNullOrEmpty(Script)
            ? null
            : char.ToUpperInvariant(Script[0]) + Script[1..].ToLowerInvariant(),
        Region = string.IsNullOrEmpty(Region)
            ? null
            : Region.ToUpperInvariant(),
        Variants = Variants.Select(v => v.ToLowerInvariant()).ToArray()
    };
  }

  /// <summary>
  /// Get languages of decreasing restriction
  /// </summary>
  /// <param name="lang"></param>
  /// <returns></returns>
  public static List<string> GetLangs(string lang)
  {
    // Stays empty when the input cannot be parsed.
    var result = new List<string>();
    if (TryParse(lang, out var langTag))
    {
      // Entries run from most to least specific, and every variant form comes before every form
      // without variants. For example, "sr-Latn-RS-abc" gives sr-Latn-RS-abc, sr-Latn-abc,
      // sr-RS-abc, sr-abc, sr-Latn-RS, sr-Latn, sr-RS, sr.
      if (langTag.Variants.Length > 0)
      {
        var variantsStr = string.Join("-", langTag.Variants);
        if (!string.IsNullOrEmpty(langTag.Script))
        {
          if (!string.IsNullOrEmpty(langTag.Region))
            result.Add($"{langTag.LangCode}-{langTag.Script}-{langTag.Region}-{variantsStr}");
          result.Add($"{langTag.LangCode}-{langTag.Script}-{variantsStr}");
        }
        if (!string.IsNullOrEmpty(langTag.Region))
        {
          result.Add($"{langTag.LangCode}-{langTag.Region}-{variantsStr}");
        }
        result.Add(langTag.LangCode + "-" + variantsStr);
      }

      if (!string.IsNullOrEmpty(langTag.Script))
      {
        if (!string.IsNullOrEmpty(langTag.Region))
          result.Add($"{langTag.LangCode}-{langTag.Script}-{langTag.Region}");
        result.Add(langTag.LangCode + "-" + langTag.Script);
      }

      if (!string.IsNullOrEmpty(langTag.Region))
      {
        result.Add(langTag.LangCode + "-" + langTag.Region);
      }

      // The bare language code is always the last entry for a parsed tag.
      result.Add(langTag.LangCode ?? "");
    }

    return result;
  }

  /// <summary>
  /// Get language code only
  /// </summary>
  /// <param name="lang"></param>
  /// <returns></returns>
  public static string GetLangCode(string lang)
  {
    // Unparsable input is returned unchanged rather than null.
    return TryParse(lang, out var langTag)
      ? langTag.LangCode
      : lang;
  }
  /// <summary>
  /// Get lang
  /// </summary>
  /// <param name="lang"></param>
  /// <returns></returns>
  public static string GetLang(string lang)
  {
    return TryParse(lang, out var langTag)
      ? langTag.GetLang()
      : lang;
  }

  /// <summary>
  /// Try get lang
  /// </summary>
  /// <param name="lang"></param>
  /// <param name="outLang"></param>
  /// <returns></returns>
  public static bool TryGetLang(string lang, out string outLang)
  {
    // outLang is null whenever false is returned.
    if (TryParse(lang, out var langTag))
    {
      outLang = langTag.GetLang();
      return true;
    }
    outLang = null;
    return false;
  }


  /// <summary>
  /// Get lang
  /// </summary>
  /// <returns></returns>
  public string GetLang()
  {
    // Subtags are joined in the fixed order language, script, region, variants. Empty script and
    // region are skipped so no doubled hyphens appear.
    var subtags = new List<string> { LangCode ?? string.Empty };
    if (!string.IsNullOrEmpty(Script))
      subtags.Add(Script);
    if (!string.IsNullOrEmpty(Region))
      subtags.Add(Region);
    if (Variants.Length > 0)
      subtags.AddRange(Variants);
    return string.Join("-", subtags);
  }
  /// <summary>
  /// Test if same language
  /// (optionally ignoring script)
  /// </summary>
  /// <param name="lang1"></param>
  /// <param name="lang2"></param>
  /// <param name="ignoreScript"></param>
  /// <returns></returns>
  public static bool IsSameLanguage(string lang1, string lang2, bool ignoreScript = false)
  {
    // Parse results are ignored, so an unparsable tag compares as null. Two unparsable inputs
    // therefore count as the same language.
    TryParse(lang1, out var langTag1);
    TryParse(lang2, out var langTag2);

    if (langTag1?.LangCode != langTag2?.LangCode)
      return false; // Different base languages

    if (!ignoreScript)
    {
      // Both tags are normalized, so script case does not matter here ("latn" matches "Latn").
      if (langTag1?.Script != langTag2?.Script)
        return false; // Different scripts
    }

    return true;
  }

  /// <summary>
  /// ToString
  /// </summary>
  /// <returns></returns>
  public override string ToString()
  {
    return this.GetLang();
  }

  /// <summary>
  /// Try parse
  /// (Language is case-insensitive)
  /// </summary>
  /// <param name="lang"></param>
  /// <param name="result"></param>
  /// <returns></returns>
  public static bool TryParse(string lang, [NotNullWhen(true)] out LangTag result)
  {
    result = null;
    lang = lang?.Trim();
    if (string.IsNullOrEmpty(lang))
      return false;
    var parts = lang.Split('-');
    if (parts.Length < 1)
      return false;
    var tag = new LangTag();
    var i = 0;
    // Language subtag
    var lic = parts[i++];
    // Lengths 2 to 8 letters only; anything else makes the whole tag unparsable.
    if (lic.Length is < 2 or > 8 || !IsAllLetters(lic)) // Language consists of 2-8 letters
      return false;
    tag.LangCode = lic.ToLowerInvariant();

    // Script is tested before region, so a 4-letter second subtag is always taken as script. It is
    // stored as given here; Normalize title-cases it below.
    if (parts.Length > i && parts[i].Length == 4 && IsAllLetters(parts[i]))
    {
      // Script subtag
      tag.Script = parts[i];
      i++;
    }

    if (parts.Length > i)
    {
      var ric = parts[i];
      // Region is either 2 letters or 3 digits. Any other subtag in this position is not consumed
      // and falls through to variants.
      if ((ric.Length == 2 && IsAllLetters(ric)) || (ric.Length == 3 && IsAllDigits(ric)))
      {
        // Region subtag
        tag.Region = ric;
        i++;
      }
    }

    // All remaining subtags become variants unchecked, in their original order.
    if (parts.Length > i)
    {
      // Variant subtag
      tag.Variants = [.. parts.Skip(i)];
    }

    // Returns a normalized copy, so callers always see a lowercase language, title-case script and
    // uppercase region. For example, "EN-latn-us" gives "en-Latn-US".
    result = tag.Normalize();
    return true;
  }

  private static bool IsAllLetters(string input)
  {
    return input.All(char.IsLetter);
  }
  private static bool IsAllDigits(string input)
  {
    return input.All(char.IsDigit);
  }

}
