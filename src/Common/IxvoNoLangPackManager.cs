namespace IxvoNo.Common;

/// <summary>
/// Discovers and resolves language packs stored in <see cref="IxvoNoDataPath.LangPacksDir"/>.
///
/// Language pack layout (new, flat format):
/// <code>
///   {DataDir}/LangPacks/{lang}/
///     ud_model_{lang}.zip
///     hunspell_{lang}.zip
///     cc_dict_{src}_{tgt}.zip
///     opennlp25_{lang}.zip
///     omw_{lang}.zip
///     jieba_zh.zip         (zh only)
///     nmecab_ja.zip        (ja only)
/// </code>
/// </summary>
public static class IxvoNoLangPackManager
{
    /// <summary>Returns all installed language codes (directory names under LangPacksDir).</summary>
    public static IReadOnlyList<string> GetInstalledLanguages()
    {
        // Resolving this path runs the whole data-root lookup on first use.
        var root = IxvoNoDataPath.LangPacksDir;
        // A missing root counts as no packs installed rather than an error.
        if (!Directory.Exists(root)) return Array.Empty<string>();

        // Any subfolder counts as a language, whatever its contents; ordinal sorting gives the
        // same order on every machine and culture.
        return Directory.GetDirectories(root)
            .Select(Path.GetFileName)
            .Where(name => !string.IsNullOrEmpty(name))
            .OrderBy(name => name!, StringComparer.Ordinal)
            .Select(name => name!)
            .ToList();
    }

    /// <summary>Returns true if a pack directory exists for the given language code.</summary>
    public static bool IsInstalled(string lang)
        => Directory.Exists(GetLangPackDir(lang));

    /// <summary>Returns the path to the language pack directory (may not exist).</summary>
    public static string GetLangPackDir(string lang)
        => Path.Combine(IxvoNoDataPath.LangPacksDir, lang);

    /// <summary>
    /// Returns the path to the UD model zip for the given language, or null if absent.
    /// File pattern: ud_model_{lang}.zip
    /// </summary>
    public static string? GetUdModelPath(string lang)
    {
        // The lang code goes into the path unchecked, so it must be a plain folder name; "en"
        // gives LangPacks/en/ud_model_en.zip.
        var path = Path.Combine(GetLangPackDir(lang), $"ud_model_{lang}.zip");
        return File.Exists(path) ? path : null;
    }

    /// <summary>
    /// Returns the path to the hunspell zip for the given language, or null if absent.
    /// File pattern: hunspell_{lang}.zip
    /// </summary>
    public static string? GetHunspellPath(string lang)
    {
        var path = Path.Combine(GetLangPackDir(lang), $"hunspell_{lang}.zip");
        return File.Exists(path) ? path : null;
    }

    /// <summary>
    /// Returns all CC-dict zip paths for a source language pack, ordered by filename.
    /// File pattern inside a lang pack dir: cc_dict_{src}_{tgt}.zip
    /// </summary>
    public static IReadOnlyList<string> GetCcDictPaths(string lang)
    {
        var langDir = GetLangPackDir(lang);
        if (!Directory.Exists(langDir)) return Array.Empty<string>();

        // Only dicts whose source matches this pack are listed; for "en" the pattern
        // cc_dict_en_*.zip finds cc_dict_en_zh.zip but skips a stray cc_dict_fr_en.zip.
        return Directory.GetFiles(langDir, $"cc_dict_{lang}_*.zip")
            .OrderBy(f => f, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Returns the full path for a specific lang-pair CC-dict inside the source language pack,
    /// or null if the file does not exist.
    /// </summary>
    /// <example>GetCcDictPath("en", "zh") → LangPacks/en/cc_dict_en_zh.zip</example>
    public static string? GetCcDictPath(string sourceLang, string targetLang)
    {
        var path = Path.Combine(GetLangPackDir(sourceLang), $"cc_dict_{sourceLang}_{targetLang}.zip");
        return File.Exists(path) ? path : null;
    }

    /// <summary>
    /// Returns the path to the OpenNLP 2.5 model zip, or null if absent.
    /// File pattern: opennlp25_{lang}.zip
    /// </summary>
    public static string? GetOpenNlp25Path(string lang)
    {
        var path = Path.Combine(GetLangPackDir(lang), $"opennlp25_{lang}.zip");
        return File.Exists(path) ? path : null;
    }

    /// <summary>
    /// Returns the path to the OMW zip, or null if absent.
    /// File pattern: omw_{lang}.zip
    /// </summary>
    public static string? GetOmwPath(string lang)
    {
        var path = Path.Combine(GetLangPackDir(lang), $"omw_{lang}.zip");
        return File.Exists(path) ? path : null;
    }

    /// <summary>Returns the path to the Jieba zip (zh pack only), or null if absent.</summary>
    public static string? GetJiebaPath()
    {
        // Always looks in the zh pack, whatever language is asked for.
        var path = Path.Combine(GetLangPackDir("zh"), "jieba_zh.zip");
        return File.Exists(path) ? path : null;
    }

    /// <summary>Returns the path to the NMeCab zip (ja pack only), or null if absent.</summary>
    public static string? GetNMeCabPath()
    {
        var path = Path.Combine(GetLangPackDir("ja"), "nmecab_ja.zip");
        return File.Exists(path) ? path : null;
    }

    /// <summary>
    /// Returns a summary of what type-files are present in a language pack directory.
    /// </summary>
    public static LangPackContents GetContents(string lang)
    {
        var dir = GetLangPackDir(lang);
        // A missing pack gives all flags false and an empty dict list, never null.
        if (!Directory.Exists(dir)) return new LangPackContents();

        return new LangPackContents
        {
            HasUdModel    = File.Exists(Path.Combine(dir, $"ud_model_{lang}.zip")),
            HasHunspell   = File.Exists(Path.Combine(dir, $"hunspell_{lang}.zip")),
            HasOpenNlp25  = File.Exists(Path.Combine(dir, $"opennlp25_{lang}.zip")),
            HasOmw        = File.Exists(Path.Combine(dir, $"omw_{lang}.zip")),
            HasJieba      = lang == "zh" && File.Exists(Path.Combine(dir, "jieba_zh.zip")),
            HasNMeCab     = lang == "ja" && File.Exists(Path.Combine(dir, "nmecab_ja.zip")),
            CcDictIds     = Directory.GetFiles(dir, $"cc_dict_{lang}_*.zip")
                                .Select(f => Path.GetFileNameWithoutExtension(f)!)
                                .OrderBy(id => id, StringComparer.Ordinal)
                                .ToList(),
        };
    }
}

/// <summary>What kinds of resource files are present in a language pack directory.</summary>
public sealed class LangPackContents
{
    public bool HasUdModel   { get; init; }
    public bool HasHunspell  { get; init; }
    public bool HasOpenNlp25 { get; init; }
    public bool HasOmw       { get; init; }
    public bool HasJieba     { get; init; }
    public bool HasNMeCab    { get; init; }
    /// <summary>
    /// Defaults to an empty list so callers can enumerate without a null check.
    /// </summary>
    public IReadOnlyList<string> CcDictIds { get; init; } = Array.Empty<string>();
}
