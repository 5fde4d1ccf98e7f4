/*
 * Picks a language code for a text. An NTextCat profile in the data directory is preferred, Wiki82
 * before Core14. Without either file, a store-loaded detector is tried. Empty text, no result or a
 * failed lookup gives the default primary language.
 */
using NTextCat;
using IxvoNo.Catalyst.Models.Special;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Internal.Locale;
using System.Collections.Concurrent;
using System.IO;

namespace IxvoNo.Text;

public class LangDetector : ILangDetector
{
    private readonly string _dataDir;

    /// <summary>
    /// Creates the data directory if it is missing, so later profile lookups have a folder to look
    /// in.
    /// </summary>
    public LangDetector(string dataDir)
    {
        _dataDir = dataDir;
        if (!Directory.Exists(_dataDir))
        {
            Directory.CreateDirectory(_dataDir);
        }
    }

    public async Task<string> DetectLangAsync(string text, CancellationToken ct)
    {
        if (string.IsNullOrEmpty(text))
        {
            return DorvafenLocale.DefaultLangPrimary;
        }

        var ntextCatPath = Path.Combine(_dataDir, "Wiki82.profile.xml");
        if (!File.Exists(ntextCatPath))
        {
            ntextCatPath = Path.Combine(_dataDir, "Core14.profile.xml");
        }

        if (File.Exists(ntextCatPath))
        {
            var factory = new RankedLanguageIdentifierFactory();
            var identifier = factory.Load(ntextCatPath);
            var langInfos = identifier.Identify(text);
            // The top candidate's three-letter code becomes a two-letter one through a
            // default-region locale, and the profile is loaded from disk again on every call.
            var lang = langInfos.FirstOrDefault()?.Item1.Iso639_3 ?? DorvafenLocale.DefaultLangPrimary;
            return DorvafenLocale.CreateDefaultRegionLocale(lang).Alpha2Code;
        }

        // Any exception from loading or running this detector is swallowed, and the method falls
        // through to the default language.
        try
        {
            var detectedLanguage = (await LanguageDetector.FromStoreAsync(Language.Any, 0, ""))
                .Detect(text);
            if (detectedLanguage != Language.Unknown)
            {
                return Languages.EnumToCode(detectedLanguage);
            }
        }
        catch
        {
            // ignored
        }

        return DorvafenLocale.DefaultLangPrimary;
    }
}

public class LangDetectorFactory : ILangDetectorFactory
{
    public ILangDetector CreateLanguageDetector(string dataDir)
    {
        return new LangDetector(dataDir);
    }
}
